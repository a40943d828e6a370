/*
 * Builds and updates a task state: one main task, up to three random tasks and an activity record.
 * The JSON overload of Clone writes into an existing TaskVo, and CloneActive fills its activity
 * fields and mirrors the activity total to PlayerPrefs. Two static helpers test letter grades and
 * map them to numeric strings.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// One task entry. process and totalProcess are kept as numeric strings and compared after
/// int.Parse, and isOver is 1 when the task is finished.
/// </summary>
public class TaskItems
{
	public int taskcode;
	public int type;
	public int taskType;
	public string process;
	public string totalProcess;
	public string order;
	public int isOver;
}

/// <summary>
/// The activity total, the type_1 to type_9 counters and the box_1 to box_5 values, each copied
/// from the server keys of the same names.
/// </summary>
public class ActiveItem
{
	public int active_num;
	public int type_1;
	public int type_2;
	public int type_3;
	public int type_4;
	public int type_5;
	public int type_6;
	public int type_7;
	public int type_8;
	public int type_9;
	public int box_1;
	public int box_2;
	public int box_3;
	public int box_4;
	public int box_5;
}

public class TaskVo
{
	public TaskItems mainTask;
	public List<TaskItems> rndTask = new List<TaskItems>();
	public ActiveItem active;
	public int index;

	public TaskVo()
	{
	}

	/// <summary>
	/// Returns vo unchanged when given. Otherwise it returns a new TaskVo with an empty main task,
	/// random task list and activity record.
	/// </summary>
	public static TaskVo Clone(TaskVo vo = null)
	{
		if (vo == null)
		{
			vo = new TaskVo();
			vo.mainTask = new TaskItems();
			vo.rndTask = new List<TaskItems>();
			vo.active = new ActiveItem();
		}
		return vo;
	}

	/// <summary>
	/// Results are written only into vo. When vo is null, the object created here is dropped when
	/// the method returns, because nothing is returned.
	/// </summary>
	public static void Clone(LitJson.JsonData json, TaskVo vo = null)
	{
		if (vo == null)
		{
			vo = new TaskVo();
			vo.mainTask = new TaskItems();
			vo.rndTask = new List<TaskItems>();
			vo.active = new ActiveItem();
		}
		// rndTask is not cleared here, so random tasks from an earlier call stay in the list and
		// count toward the limit of three.
		if (vo.rndTask == null)
		{
			vo.rndTask = new List<TaskItems>();
		}
		if (json.IsArray)
		{
			int jsonVaild = json.Count;


			for (int i = 0; i < jsonVaild; i++)
			{
				String type = json[i]["type"].ToString();
				String process = json[i]["process"].ToString();
				String taskCode = json[i]["taskcode"].ToString();
				String order = json[i]["order"].ToString();
				String totalProcess = json[i]["totalProcess"].ToString();

				// A type of "0" marks the main task. Each such entry overwrites mainTask, so the
				// last one in the array wins.
				if (json[i]["type"].ToString() == "0")
				{
					vo.mainTask.type = int.Parse(type);
                    vo.mainTask.process = process;
					vo.mainTask.taskcode = int.Parse(taskCode);
                    vo.mainTask.totalProcess = totalProcess;
                    // taskType is updated only for codes found in taskConfigMap. Otherwise
                    // mainTask keeps its previous taskType.
                    if(CacheManager.taskConfigMap.ContainsKey(vo.mainTask.taskcode))
                    {
                        vo.mainTask.taskType = CacheManager.taskConfigMap[int.Parse(taskCode)].style;
                    }
				
					vo.mainTask.order = order;
					// Codes below 13 or above 28, and code 26, get isOver recomputed. Other codes
					// from 13 to 28 keep their previous isOver. For example, code 20 is left
					// unchanged, while code 26 with process "3" and total "3" sets isOver to 1.
					if (vo.mainTask.taskcode < 13 || vo.mainTask.taskcode > 28)
					{
						if (int.Parse(vo.mainTask.process) >= int.Parse(vo.mainTask.totalProcess))
						{
							vo.mainTask.isOver = 1;
						}
						else
						{
							vo.mainTask.isOver = 0;
						}
					}
					if (vo.mainTask.taskcode == 26)
					{
                        if (int.Parse(vo.mainTask.process) >= int.Parse(vo.mainTask.totalProcess))
						{
							vo.mainTask.isOver = 1;
						}
						else
						{
							vo.mainTask.isOver = 0;
						}
					}
				}
				else
				{
					// Once three random tasks are held, the first extra entry logs and ends the
					// whole loop, so later entries, including a main task, are skipped.
					if (vo.rndTask.Count >= 3)
					{
						Debug.Log("随即任务数量出错");
						break;
					}
					TaskItems items = new TaskItems();
					items.type = int.Parse(type);
					items.process = process;
					items.taskcode = int.Parse(taskCode);
					items.totalProcess = totalProcess;
                    if (CacheManager.taskConfigMap.ContainsKey(items.taskcode))
                    {
                        items.taskType = CacheManager.taskConfigMap[int.Parse(taskCode)].style;
                    }
					items.order = order;
					// isOver is set only when process reaches the total. Otherwise it keeps the
					// new item's default of 0.
					if (int.Parse(items.process) >= int.Parse(items.totalProcess))
					{
						items.isOver = 1;
					}
					vo.rndTask.Add(items);
				}

			}
		}


	}

	/// <summary>
	/// True only for the exact, case-sensitive grades SS, S, A and B.
	/// </summary>
	public static bool CheackGradeToInt(string _grade)
	{
		switch (_grade)
		{
			case "SS":
			case "S":
			case "A":
			case "B":
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Maps SS, S, A and B to "6", "5", "4" and "3". Any other input, including lowercase, gives
	/// "0".
	/// </summary>
	public static string ChangeGradeToInt(string _grade)
	{
		switch (_grade)
		{
			case "SS":
				return "6";
			case "S":
				return "5";
			case "A":
				return "4";
			case "B":
				return "3";
			default:
				return "0";
		}
	}

	/// <summary>
	/// Requires vo.active to be non-null on a passed vo. Every key except type_9 must be present
	/// and numeric.
	/// </summary>
	public static TaskVo CloneActive(LitJson.JsonData json, TaskVo vo = null)
	{
		if (vo == null)
		{
			vo = new TaskVo();
			vo.mainTask = new TaskItems();
			vo.rndTask = new List<TaskItems>();
			vo.active = new ActiveItem();
		}
		if (vo.rndTask == null)
		{
			vo.rndTask = new List<TaskItems>();
		}
		vo.active.active_num = int.Parse(json["role_active_num"].ToString());
		vo.active.type_1 = int.Parse(json["type_1"].ToString());
		vo.active.type_2 = int.Parse(json["type_2"].ToString());
		vo.active.type_3 = int.Parse(json["type_3"].ToString());
		vo.active.type_4 = int.Parse(json["type_4"].ToString());
		vo.active.type_5 = int.Parse(json["type_5"].ToString());
		vo.active.type_6 = int.Parse(json["type_6"].ToString());
		vo.active.type_7 = int.Parse(json["type_7"].ToString());
		vo.active.type_8 = int.Parse(json["type_8"].ToString());
		// If type_9 is missing or not numeric, the exception is logged and type_9 keeps its
		// previous value, which is 0 on a new vo.
		try
		{
			vo.active.type_9 = int.Parse(json["type_9"].ToString());
		}
		catch (Exception)
		{
			Debug.Log("您是老账号玩家");
		}
		vo.active.box_1 = int.Parse(json["box_1"].ToString());
		vo.active.box_2 = int.Parse(json["box_2"].ToString());
		vo.active.box_3 = int.Parse(json["box_3"].ToString());
		vo.active.box_4 = int.Parse(json["box_4"].ToString());
		vo.active.box_5 = int.Parse(json["box_5"].ToString());
		// Either branch leaves the PlayerPrefs int "Liveness" equal to the parsed active_num.
		if (PlayerPrefs.HasKey("Liveness"))
		{
			PlayerPrefs.DeleteKey("Liveness");
			PlayerPrefs.SetInt("Liveness", vo.active.active_num);
		}
		else
		{
			PlayerPrefs.SetInt("Liveness", vo.active.active_num);
		}
		return vo;
	}
}
