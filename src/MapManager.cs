/*
 * Caches one background texture per map type. DownMap finds, for each type, the discover config
 * whose carbon_resource_code equals that type, records the asset name in mapDic and starts loading
 * the texture bundle unless LoadManager already has it. GetTexture later resolves the loaded asset
 * by name and caches it, and SetTexture applies it to an object's material.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MapManager {

	private static MapManager manager = new MapManager();
	public static MapManager SP {
		get {
			return manager;
		}
	}
	
	//--------------------------------------------地图  开始
	private string tempVer;

	public Dictionary<int, MapTextureVo> mapDic = new Dictionary<int, MapTextureVo>();
	
	public void DownMap(){
		Debug.Log("开始下载所有地图图片");
		CVersion ver = new CVersion();
		
		tempVer = ver.itemConfigVer;

		// Type 0 is skipped and max itself is excluded. A type with no matching config gets no
		// mapDic entry, so GetTexture returns null for it.
		for(int i = 1; i < (int)CConst.AutoMapType.max; i++){
			DiscoverConfig _discoverConfig = CacheManager.discoverConfigMap.Values.Where( (p) => p.carbon_resource_code == i ).FirstOrDefault();

			string _dir = string.Empty;
			string _name = string.Empty;
			if(_discoverConfig != null){
				_dir = CacheManager.sourceConfigMap[_discoverConfig.resource_code].Dir;
				_name = CacheManager.sourceConfigMap[_discoverConfig.resource_code].ModelCode;
				DownLoadMap(_dir, _name, tempVer, i);
			}
		}
	}

	bool tempBool = true;
	private void DownLoadMap(string _dir, string _name, string _var, int _type){
		if(mapDic.ContainsKey(_type) == false){
			MapTextureVo vo = new MapTextureVo();
			vo.type = _type;
			vo.name = _name;
			mapDic.Add(_type, vo);
		}
		
		if (LoadManager.SP.CheckedSameAssetByKey(_name) == false)
		{
			CAsset _as = new CAsset();
			_as.name = _name;
			_as.ver = _var;
			_as.type = (int)EnumAssetType.ASSET_TYPE_TEXTURE;
			_as.source = LoadManager.localAppSourcePathURL + _dir + _name + ".unity3d";
			Debug.Log(_as.source);
			GameAppCs.SP.LoadMethod(_as, false);
		}
	}

	/// <summary>
	/// Returns null until the bundle has loaded, so callers can try again later. Once the texture
	/// is found, it is stored in the entry and later calls do not go back to LoadManager.
	/// </summary>
	public Texture GetTexture(int _type){
		if(mapDic.ContainsKey(_type)){
			if(mapDic[_type].texture != null) return mapDic[_type].texture;
			else {
				var _obj = LoadManager.SP.GetSourceByName(mapDic[_type].name);
				if(_obj == null) return null;
				else {
					mapDic[_type].texture = _obj as Texture;
					return _obj as Texture;
				}
			}
		}
		return null;
	}

	public void SetTexture(GameObject _obj, int _type){
		Texture _tex = new Texture();
		_tex = GetTexture(_type);

		if(_tex != null){
			Debug.Log("设置背景图片");
			_obj.GetComponent<Renderer>().material.SetTexture("_MainTex", _tex);
		}
	}

	public void destroy(){
		
	}

	public void clear(){
	
	}

	
	//---------------------------------------------地图   结束
}
