/*
 * Singleton hub scene unit; the first getInstance call creates it and has HubSceneReader fill it.
 */
using UnityEngine;

public class HubSceneUnit : SceneUnit {
	private static HubSceneUnit hubSceneUnit;

	public HubSceneUnit(){

	}

	public static HubSceneUnit getInstance(){
		if(hubSceneUnit==null){
			hubSceneUnit=new HubSceneUnit();
			new HubSceneReader();
		}

		return hubSceneUnit;
	}

	public override void generateScene(){

	}
}
