/*
 * Keeps one BaiscScene per scene number in a dictionary that the singleton's constructor fills.
 * Only the login, loading and world scenes get a UI registered; the rest hold just their key.
 * Callers set NowScene, and clear resets it while leaving the map intact.
 */
using UnityEngine;
using LitJson;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;


public class SceneManager
{
	/// <summary>
	/// Each scene is stored under the value its RegisterKey received. Assigning through the indexer
	/// means a repeated key replaces the earlier entry instead of throwing.
	/// </summary>
	private SceneManager() {
		BaiscScene loginScene = new BaiscScene ();
		loginScene.RegisterKey(SceneManager.LOGIN_SCENE);
		loginScene.RegisterUI(LoginCs.NAME,false);
		sceneMap [loginScene.GetKey()] = loginScene;

		BaiscScene loadingScene = new BaiscScene ();
		loadingScene.RegisterKey(SceneManager.LOADING_SCENE);
		loadingScene.RegisterUI(LoginProgress.NAME,false);
		sceneMap [loadingScene.GetKey()] = loadingScene;

		BaiscScene mainScene = new BaiscScene ();
		mainScene.RegisterKey(SceneManager.WORLD_SCENE);
		mainScene.RegisterUI(MainCs.NAME,false);
		sceneMap [mainScene.GetKey()] = mainScene;

		BaiscScene mapScene = new BaiscScene ();
		mapScene.RegisterKey(SceneManager.MAP_SCENE);
		sceneMap [mapScene.GetKey()] = mapScene;

		BaiscScene pveScene = new BaiscScene ();
		pveScene.RegisterKey(SceneManager.FIGHT_SCENE);
		sceneMap [pveScene.GetKey()] = pveScene;

		BaiscScene dnaScene = new BaiscScene ();
		dnaScene.RegisterKey(SceneManager.DNA_SCENE);
		sceneMap [dnaScene.GetKey()] = dnaScene;

		BaiscScene formationScene = new BaiscScene ();
		formationScene.RegisterKey(SceneManager.FORMATION_SCENE);
		sceneMap [formationScene.GetKey()] = formationScene;

		BaiscScene equipmentScene = new BaiscScene ();
		equipmentScene.RegisterKey(SceneManager.EQUIPMENT);
		sceneMap [equipmentScene.GetKey()] = equipmentScene;

		BaiscScene armyScene = new BaiscScene ();
		armyScene.RegisterKey(SceneManager.ARMY);
		sceneMap [armyScene.GetKey()] = armyScene;

		BaiscScene TalentScene = new BaiscScene ();
		TalentScene.RegisterKey(SceneManager.TALENT);
		sceneMap [TalentScene.GetKey()] = TalentScene;
		
		BaiscScene WorldFriendScene = new BaiscScene ();
		WorldFriendScene.RegisterKey(SceneManager.WorldFriendScene);
		sceneMap [WorldFriendScene.GetKey()] = WorldFriendScene;
		
		BaiscScene StoreScene = new BaiscScene ();
		StoreScene.RegisterKey(SceneManager.StoreScene);
		sceneMap [StoreScene.GetKey()] = StoreScene;
		
		BaiscScene PackageScene = new BaiscScene ();
		PackageScene.RegisterKey(SceneManager.PackageScene);
		sceneMap [PackageScene.GetKey()] = PackageScene;
		
		BaiscScene LivelifeScene = new BaiscScene ();
		LivelifeScene.RegisterKey(SceneManager.LivelifeScene);
		sceneMap [LivelifeScene.GetKey()] = LivelifeScene;
	
	}
	
	/// <summary>
	/// The constructor reads these numbers, and WORLD_SCENE is compared with
	/// Application.loadedLevel, which is a build index, so they must match the build's scene order.
	/// </summary>
	public static int LOGIN_SCENE = 0;
	public static int LOADING_SCENE = 1;

	public static int WORLD_SCENE = 2;
	public static int MAP_SCENE = 3;
	public static int FIGHT_SCENE = 4;
	public static int DNA_SCENE = 5;
	public static int FORMATION_SCENE = 6;
	public static int EQUIPMENT = 7;
	public static int ARMY = 8;
	public static int TALENT = 9;
	public static int WorldFriendScene = 10;
	public static int StoreScene = 11;
	public static int PackageScene = 12;
	public static int LivelifeScene = 13;

	/// <summary>
	/// Static initializers run in textual order, so this must stay below the scene numbers. Placed
	/// above them, the constructor would pass 0 to every RegisterKey.
	/// </summary>
	private static SceneManager manager = new SceneManager();
	public static SceneManager SP
	{
		get { return manager; }
	}
	
	
	private Dictionary<int, BaiscScene> sceneMap = new Dictionary<int, BaiscScene> ();
	
	/// <summary>
	/// A scene whose key is already present replaces the existing entry.
	/// </summary>
	public void RegisterScene(BaiscScene scene){
		sceneMap [scene.GetKey()] = scene;
	}

	/// <summary>
	/// Throws KeyNotFoundException for an unregistered key instead of returning null.
	/// </summary>
	public BaiscScene GetScene(int key){
		return sceneMap [key];
	}
	
	public BaiscScene NowScene { get ; set; }
	
	
	public void destroy(){
	}
	
	public void clear(){
		this.NowScene = null;
	}
}
