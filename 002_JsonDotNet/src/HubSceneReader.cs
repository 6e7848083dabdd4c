/*
 * Declares the fixed set of objects that make up one hub slice, each a PrefabObject with a name,
 * an asset path and a position. The constructor registers all eight with the HubSceneUnit
 * singleton. HubSceneUnit.getInstance constructs this class right after it creates the singleton,
 * and any further construction would call add with the same eight objects again.
 */
using UnityEngine;

public class HubSceneReader {

	//ObjectName          PrefabPath          Position

	PrefabObject backGround1=new PrefabObject("HubViewBackGround"
	                                             ,"Assets/Prefabs/GameWorld/Hub/HubViewBackGround.prefab",
	                                             new Vector3(-8f,1.25f,10));

	/// <summary>
	/// Together with backGround1, this places two background copies 16 units apart, at x = -8 and x
	/// = 8.
	/// </summary>
	PrefabObject backGround2=new PrefabObject("HubViewBackGround"
	                                          ,"Assets/Prefabs/GameWorld/Hub/HubViewBackGround.prefab",
	                                          new Vector3(8f,1.25f,10));

	PrefabObject bridge=new PrefabObject("HubBridge"
	                                    , "Assets/Prefabs/GameWorld/Hub/HubBridge.prefab",
	                                    new Vector3(-14f,-1.3f,5));

	PrefabObject billboard=new PrefabObject("Billboard"
	                                        , "Assets/Prefabs/GameWorld/Hub/Billboard.prefab",
	                                        new Vector3(4f,-1.1f,5));
	
	PrefabObject fountain=new PrefabObject("Fountain"
	                                       , "Assets/Prefabs/GameWorld/Hub/Fountain.prefab",
	                                       new Vector3(0f,-0.8f,5));

	PrefabObject newsboard=new PrefabObject("Newsboard"
	                                        , "Assets/Prefabs/GameWorld/Hub/Newsboard.prefab",
	                                        new Vector3(7f,-1.1f,5));

	PrefabObject babershop=new PrefabObject("HubViewBackGround"
	                                        , "Assets/Prefabs/GameWorld/Hub/BarberShop/Babershop.prefab",
	                                        new Vector3(12,0,5));

	PrefabObject store=new PrefabObject("Store"
	                                    , "Assets/Prefabs/GameWorld/Hub/Store/Store.prefab"
	                                    , new Vector3(-6f, 1.1995f, 5));



	public HubSceneReader(){
		// This does not recurse, because getInstance assigns its static field before constructing
		// this reader and so returns that same instance here.
		HubSceneUnit hsu=HubSceneUnit.getInstance();
		hsu.add(backGround1);
		hsu.add(backGround2);
		hsu.add(bridge);
		hsu.add(billboard);
		hsu.add(fountain);
		hsu.add(newsboard);
		hsu.add(babershop);
		hsu.add(store);
	}

}
