/*
 * Registry of game objects and 2D wrappers, keyed by integer ID in one Hashtable, with two update
 * lists: _moveList for movable and character objects, and _moveList2D for the wrappers that
 * Breathe ticks. CreateObject2D reuses an existing wrapper under the same ID and does not replace
 * it. Breathe initialises a wrapper once it is marked AutoRender and its source is loaded.
 * InitAndRenderObject2DS makes a startup pass that enables building wrappers, renders dragon and
 * parking ones, and fills TraderManager's parking slot tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CObjectManager
{
	/// <summary>
	/// GetNextID decrements before returning, so the first ID is -10001 and the next is -10002;
	/// Clear resets this to -1, which makes the next ID -2.
	/// </summary>
	private int localID = -10000;
	/// <summary>
	/// Holds both CGameObject and CGameObject2D values in one ID space; GetObject and GetObject2D
	/// cast with as, so asking for the wrong kind returns null.
	/// </summary>
	private Hashtable cobjMap = new Hashtable();
	/// <summary>
	/// Holds only CMoveObject and CCharacter instances; stage objects are registered in cobjMap
	/// alone.
	/// </summary>
	private List<CGameObject> _moveList = new List<CGameObject>();
	private List<CGameObject2D> _moveList2D = new List<CGameObject2D>();

	public CObjectManager()
	{
	}

	private   static CObjectManager manager = new CObjectManager();
	public static CObjectManager SP
	{
		get
		{
			return manager;
		}
	}
	public int GetNextID()
	{
		localID--;
		return localID;
	}

	public void Breathe()
	{
		// Walks backwards so that RemoveAt does not shift entries still to be visited.
		for (int i = _moveList2D.Count - 1; i >= 0; i--)
		{
			CGameObject2D cg2d = _moveList2D[i];
			if (cg2d != null)
			{
				// A created wrapper whose main object is gone is dropped from the list and marked
				// uncreated. It stays in cobjMap, so CreateObject2D can find it, refresh it and
				// add it back.
				if (cg2d.m_MainObject == null && cg2d.Created == true)
				{
					_moveList2D.RemoveAt(i);
					cg2d.Created = false;
					continue;
				}
				// Initialisation waits until AutoRender is set and LoadManager reports the source
				// for CGameObjName. Created is set before the init call, so a later pass does not
				// start it again.
				if (cg2d.Created == false)
				{
					if (cg2d.AutoRender == true)
					{
						if (LoadManager.SP.ContainsKeyFromSources(cg2d.CGameObjName))
						{
							cg2d.Created = true;
							GameAppCs.SP.InitCGameObjectFunction(cg2d);
						}
					}
				}
				// Every non-null wrapper still in the list is ticked, including one initialised on
				// this pass.
				cg2d.Breath();
            }
            else
            {
                _moveList2D.RemoveAt(i);
            }
        }
	}

	/// <summary>
	/// Runs Init again with the wrapper's own stored name, position, scale, layer, Vib and
	/// ChangeDepthID.
	/// </summary>
	public void InitCGameObject(CGameObject2D cg2d)
	{
		cg2d.Init(cg2d.CGameObjName, cg2d.Position, cg2d.Scale, cg2d.Layer, cg2d.Vib, cg2d.ChangeDepthID);
	}

	/// <summary>
	/// 创建一个对象
	/// </summary>
	/// <param name="id"></param>
	/// <param name="type"></param>
	/// <param name="modelCode"></param>
	/// <returns></returns>
	public CGameObject CreateObject(int id, EObjectType type, string modelCode)
	{
		// An ID that is already registered, of either kind, makes this return null without
		// creating anything.
		CGameObject cgameObj = GetObject(id);
		if (cgameObj != null)
		{
			return null;
		}

		if (type == EObjectType.eOT_Stage)
		{
			cgameObj = new CGameObject(id, type, modelCode);
		}
		else if (type == EObjectType.eOT_MoveObject)
		{
			cgameObj = new CMoveObject(id, type, modelCode);
			_moveList.Add(cgameObj);
		}
		else
		{
			cgameObj = new CCharacter(id, type, modelCode);
			_moveList.Add(cgameObj);
		}
		cobjMap.Add(id, cgameObj);
		return cgameObj;
	}

	/// <summary>
	/// 添加一个woed对象到管理器
	/// </summary>
	/// <param name="id"></param>
	/// <param name="cgameobjid"></param>
	/// <param name="code"></param>
	/// <returns></returns>
	public CGameObject2D CreateObject2D(int id, int cgameobjid, int code, Vector3 pos, Vector3 scale, int layer = -1, bool vib = false, int key = 0, bool autoRender = false, EObject2DKind kind = EObject2DKind.kind_build, bool state = true, string dir = "r",bool isAsy = false, int depth = -1, bool changeDepthID = true)
	{
		// An existing wrapper under cgameobjid is reused. Without a main object it is refreshed
		// with these arguments; with one, only its transform is detached from its parent and the
		// other arguments are ignored.
		CGameObject2D cgame2dObj = GetObject2D(cgameobjid);
		if (cgame2dObj == null)
		{
            cgame2dObj = new CGameObject2D(id, cgameobjid, code, pos, scale, layer, vib, key, autoRender, kind, state, dir, isAsy, depth, changeDepthID);
		}
		else if (cgame2dObj.m_MainObject == null)
		{
            cgame2dObj.RefreashRender(id, cgameobjid, code, pos, scale, layer, vib, key, autoRender, kind, state, dir,isAsy, depth, changeDepthID);
		}
		else
		{
			cgame2dObj.m_MainObject.transform.parent = null;
		}
		// Adds to the list only when the object is not already there, so each object appears
		// once in the update list.
		if (!_moveList2D.Contains(cgame2dObj))
		{
			_moveList2D.Add(cgame2dObj);
		}
		// Assigning through the indexer replaces whatever was stored under the ID, including a
		// non-2D object.
		if (cobjMap.ContainsKey(cgameobjid))
		{
			cobjMap[cgameobjid] = cgame2dObj;
		}
		else
		{
			cobjMap.Add(cgameobjid, cgame2dObj);
		}

		return cgame2dObj;
	}

	/// <summary>
	/// 更新队列中的一个对象
	/// </summary>
	/// <param name="oid"></param>
	/// <param name="obj"></param>
	public void ReSaveCGameObject2D(int oid, CGameObject2D obj)
	{
		// Removes and destroys the wrapper at oid first. Hashtable.Add throws ArgumentException if
		// obj's own ID is still registered, as when it differs from oid; the list is not checked
		// for an existing copy.
		RemoveObject2D(oid);
		_moveList2D.Add(obj);
		cobjMap.Add(obj.CGameObjID, obj);
	}

	/// <summary>
	/// 初始化管理器中的CGameobject2d对象（仅第一次循环）
	/// </summary>
	public void InitAndRenderObject2DS()
	{
		// Counters for the parking slot tables; slots are numbered from 1 because each counter is
		// incremented before use.
		int parkInCount = 0;

		int parkOutCount = 0;

		for (int i = 0; i < _moveList2D.Count; i++)
		{
			CGameObject2D cg2d = _moveList2D[i];
			if (cg2d.ObjectKind == EObject2DKind.kind_build)
			{
				// Building wrappers carry the grid key given at creation, and the buildDataMap
				// indexer throws if that key has no BuildVo.
				BuildVo vo = CacheManager.SP.worldVo.buildDataMap[cg2d.Key];

				// A missing Config is filled in from buildConfigMap, with building code 0 replaced
				// by 4 first.
				if (vo.Config == null)
				{
					if (vo.bulidingcode == 0)
					{
						vo.bulidingcode = 4;
					}
					vo.Config = CacheManager.buildConfigMap[vo.bulidingcode];
				}
				// bulidstate indexes Resource_code. AutoRender is only switched on here, so
				// Breathe creates the wrapper later, once the source is loaded.
				int source_code = vo.Config.Resource_code[vo.bulidstate];
				if (CacheManager.sourceConfigMap.ContainsKey(source_code))
				{
					cg2d.AutoRender = true;
				}

			}
			else if (cg2d.ObjectKind == EObject2DKind.kind_dragon)//龙-有运营龙和停靠龙
			{
				if (CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(cg2d.Key))
				{

					EcondragonVo vo = CacheManager.SP.worldVo.ecDragonDataMap[cg2d.Key];
					cg2d.RenderObject();
					//进场停靠龙
					if (vo.inparkingid != 0)
					{
						foreach (int inPid in CacheManager.SP.worldVo.InparkingMap.Keys)
						{
							if (inPid == vo.inparkingid)
							{
								cg2d.RenderObject();
								break;
							}
						}
					}
					else if (vo.outparkingid != 0)
					{
						//出场停靠龙
						foreach (int outPid in CacheManager.SP.worldVo.OutparkingMap.Keys)
						{
							if (outPid == vo.outparkingid)
							{
								cg2d.RenderObject();
								break;
							}
						}
					}
				}
				else
				{
					cg2d.RenderObject();
				}

			}
			else if (cg2d.ObjectKind == EObject2DKind.kind_inparking)//NPC停靠点龙
			{
				if (CacheManager.SP.worldVo.InparkingMap.ContainsKey(cg2d.Key))
				{
					cg2d.RenderObject();
					// With 8 slots already present, a matching slot is rewritten at index
					// parkInCount, which counts matches across the whole pass rather than
					// following b. Below 8, the wrapper is appended at the next index; for
					// example, on an empty table the first three in-parking wrappers take slots 1,
					// 2 and 3.
					if (TraderManager.SP.parkIn.Count == 8)
					{
						for (int b = 1; b < 9; b++)
						{
							if (TraderManager.SP.parkIn[b].cg2d.Key == cg2d.Key)
							{
								parkInCount++;
								bool tempShow = TraderManager.SP.CheckShow(parkInCount, 1);
								parkData tempPark = new parkData();
								tempPark.cg2d = cg2d;
								tempPark.isShow = tempShow;
								if (TraderManager.SP.parkIn.ContainsKey(parkInCount))
								{
									TraderManager.SP.parkIn[parkInCount] = tempPark;
								}
							}
						}
					}
					else if (TraderManager.SP.parkIn.Count < 8)
					{
						parkInCount++;
						bool tempShow = TraderManager.SP.CheckShow(parkInCount, 1);
						parkData inpark = new parkData();
						inpark.cg2d = cg2d;
						inpark.isShow = tempShow;
						TraderManager.SP.parkIn.Add(parkInCount, inpark);
					}
				}
			}
			else if (cg2d.ObjectKind == EObject2DKind.kind_outparking)//NPC出发点龙
			{
				if (CacheManager.SP.worldVo.OutparkingMap.ContainsKey(cg2d.Key))
				{
					cg2d.RenderObject();

					if (TraderManager.SP.parkOut.Count == 8)
					{
						for (int c = 1; c < 9; c++)
						{
							if (TraderManager.SP.parkOut[c].cg2d.Key == cg2d.Key)
							{
								parkOutCount++;
								bool tempShow = TraderManager.SP.CheckShow(parkOutCount, 1);
								parkData tempPark = new parkData();
								tempPark.cg2d = cg2d;
								tempPark.isShow = tempShow;
								if (TraderManager.SP.parkOut.ContainsKey(parkOutCount))
								{
									TraderManager.SP.parkOut[parkOutCount] = tempPark;
								}
							}
						}
					}
					// A table of 8 keeps its count through the rewrite above, so it fails this
					// test even though this is a separate if.
					if (TraderManager.SP.parkOut.Count < 8)
					{
						parkOutCount++;
						bool tempShow = TraderManager.SP.CheckShow(parkOutCount, 1);
						parkData outpark = new parkData();
						outpark.cg2d = cg2d;
						outpark.isShow = tempShow;
						TraderManager.SP.parkOut.Add(parkOutCount, outpark);


					}
				}

			}
		}

	}

	public CGameObject GetObject(int id)
	{
		if (!cobjMap.Contains(id))
		{
			return null;
		}
		return cobjMap[id] as CGameObject;
	}

	public CGameObject2D GetObject2D(int id)
	{
		if (!cobjMap.Contains(id))
		{
			return null;
		}
		return cobjMap[id] as CGameObject2D;
	}

	/// <summary>
	/// Drops the ID from the map and destroys the first matching object in _moveList; a stage
	/// object is only dropped from the map, without DestroyModel.
	/// </summary>
	public void RemoveObject(int id)
	{
		if (cobjMap.Contains(id))
		{
			cobjMap.Remove(id);
		}

		for (int i = 0; i < _moveList.Count; i++)
		{
			CGameObject cgObj = _moveList[i];
			if (cgObj.ID == id)
			{
				cgObj.DestroyModel();
				_moveList.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Scans from the end and removes and destroys the first wrapper with this ID; an ID that is
	/// absent from both collections changes nothing.
	/// </summary>
	public void RemoveObject2D(int id)
	{
		if (cobjMap.Contains(id))
		{
			cobjMap.Remove(id);
		}

		for (int i = _moveList2D.Count - 1; i >= 0; i--)
		{
			CGameObject2D cgObj = _moveList2D[i];
			if (cgObj.CGameObjID == id)
			{
				_moveList2D.Remove(cgObj);
				cgObj.Destroy();
				break;
			}
		}
	}

	/// <summary>
	/// Removes every listed object in reverse order through the single-remove methods, then empties
	/// all collections; objects held only in cobjMap, such as stage objects, are discarded without
	/// DestroyModel.
	/// </summary>
	public void Clear()
	{
		for (int i = _moveList.Count - 1; i >= 0; i--)
		{
			CGameObject cgObj = _moveList[i];
			RemoveObject(cgObj.ID);
		}
		for (int i = _moveList2D.Count - 1; i >= 0; i--)
		{
			CGameObject2D cgObj = _moveList2D[i];
			RemoveObject2D(cgObj.CGameObjID);
		}

		cobjMap.Clear();
		_moveList.Clear();
		_moveList2D.Clear();
		localID = -1;
	}
}
