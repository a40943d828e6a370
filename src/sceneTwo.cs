/*
 * Lays out one rolesele card per target role in a row under grid, copying the hidden rolesele UI
 * as template. Update polls the static flag aa: setting it to 1 triggers one rebuild and resets
 * it. With ab 1, new cards are appended after existing ones; otherwise existing cards are
 * destroyed and recreated.
 */
using System.Collections.Generic;
using UnityEngine;

public class sceneTwo : UIBaiscCs
{
	public Transform grid;

	public rolesele rolesel;

	private float dis = 0.5f;

	protected List<Vector3> startpoint = new List<Vector3>();

	private List<rolesele> roles = new List<rolesele>();

	private int firstEnable = 1;

	public static int ab;

	public static int aa = 0;

	private void OnEnable()
	{
		if (firstEnable == 1)
		{
			Ini();
			firstEnable = 0;
			rolesel = (UI_2DManagerCs.SP.uiMap["rolesele"].obj as GameObject).GetComponent<rolesele>();
			GameAppCs.SP.Ui2dManager.HidenUIByName2(rolesele.NAME);
		}
	}

	private void Ini()
	{
	}

	private void FindIni()
	{
		grid = base.transform.Find("Grid");
	}

	private void generate()
	{
		if (ab == 1)
		{
			Gone();
		}
		else
		{
			Gother();
		}
	}

	private void Gone()
	{
		// The existing count offsets names and positions, so with 3 cards already present the new
		// ones start at rolesel3.
		int offset = roles.Count;
		for (int i = 0; i < warReportData.SP.targetRoles.Count; i++)
		{
			rolesele rolesele = UnityEngine.Object.Instantiate(this.rolesel) as rolesele;
			rolesele.transform.parent = grid;
			rolesele.transform.localScale = grid.localScale;
			rolesele.transform.localPosition = getNedPos(offset + i);
			rolesele.name = "rolesel" + (offset + i);
			rolesele.Data = warReportData.SP.targetRoles[i];
			rolesele.StartIni();
			Debug.Log("please add codes scenetwo");
			roles.Add(rolesele);
		}
	}

	private void Gother()
	{
		for (int i = 0; i < roles.Count; i++)
		{
			UnityEngine.Object.Destroy(roles[i].gameObject);
		}
		roles.Clear();
		for (int j = 0; j < warReportData.SP.targetRoles.Count; j++)
		{
			rolesele rolesele = UnityEngine.Object.Instantiate(this.rolesel) as rolesele;
			rolesele.transform.parent = grid;
			rolesele.transform.localScale = grid.localScale;
			rolesele.transform.localPosition = getNedPos(j);
			rolesele.name = "rolesel" + j;
			rolesele.Data = warReportData.SP.targetRoles[j];
			rolesele.StartIni();
			roles.Add(rolesele);
		}
	}

	private Vector3 getNedPos(int i)
	{
		// Cards sit 390 apart along x from grid's position: index 2 adds 780.
		Vector3 position = grid.position;
		position.x += 390f * (float)i;
		return position;
	}

	private void Start()
	{
	}

	private void test()
	{
		if (aa == 1)
		{
			aa = 0;
			generate();
		}
	}

	private void Update()
	{
		test();
	}
}
