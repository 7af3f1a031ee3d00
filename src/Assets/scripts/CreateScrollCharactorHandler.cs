/*
 * Spawns a charactor on the ground line at the right of the camera view whenever the scrolled
 * distance passes a threshold. The base spacing shrinks by an upgrade value that is looked up by
 * the prefab's name, and a zero value turns spawning off. Each spawned charactor is tinted with
 * the ObjectCreator color.
 */
using UnityEngine;

public class CreateScrollCharactorHandler : MonoBehaviour {
	public GameObject charactor;
	public float createDistance;
	public float distanceRandomOffset;
	GameObject targetObject;

	float currentDistanceNum;
	public float randomDistance;
	Color32 color;
	float upgradeValue;

	void Awake () {
		color = GetComponent<ObjectCreator> ().color;
		// Names must match exactly. Any other name leaves upgradeValue at 0, so Update never calls
		// Create.
		if (charactor.name == "Soldier")
			upgradeValue = UpgradeDataHandler.soldierValue + 0.1f;
		else if (charactor.name == "Deserter")
			upgradeValue = UpgradeDataHandler.treasureValue + 0.1f;
		else if (charactor.name == "Bomber")
			upgradeValue = UpgradeDataHandler.bomberValue + 0.1f;
		else if (charactor.name == "Supply_fire")
			upgradeValue = UpgradeDataHandler.fireSupplyValue;
		else if (charactor.name == "Supply_shield")
			upgradeValue = UpgradeDataHandler.shieldSupplyValue;
		else if (charactor.name == "Supply_speed")
			upgradeValue = UpgradeDataHandler.windSupplyValue;
		else if (charactor.name == "GoblinBird")
			upgradeValue = UpgradeDataHandler.flierValue;
		else if (charactor.name == "Crank")
			upgradeValue = UpgradeDataHandler.crankValue;
		else if (charactor.name == "Rocket")
			upgradeValue = UpgradeDataHandler.rocketValue;
		else if (charactor.name == "EnemyCannon")
			upgradeValue = 0.1f;
		else if (charactor.name == "Shield")
			upgradeValue = 0.01f;
		else if (charactor.name == "Hammer")
			upgradeValue = 0.01f;

		// The added 0.1 cancels out, so Soldier spacing drops by 10 times soldierValue; for
		// example, 0.5 removes 5. Names in the last branch subtract the full value, so EnemyCannon
		// removes 60 and Shield or Hammer remove 6.
		if (charactor.name == "Soldier") {
			createDistance -= 10 * (upgradeValue - 0.1f);
		} else if (charactor.name == "Bomber") {
			createDistance -= 50 * (upgradeValue - 0.1f);
		} else if (charactor.name == "Deserter") {
			createDistance -= 200 * (upgradeValue - 0.1f);
		} else {
			createDistance -= 600 * (upgradeValue - 0.0f);
		}

		// For example, a Bomber with createDistance 12 and bomberValue 0.2 gets 12 - 10 = 2, which
		// is raised to 4.
		if (createDistance < 4)
			createDistance = 4;
		
		randomDistance = createDistance + Random.Range (-distanceRandomOffset, distanceRandomOffset);
		if (randomDistance < 0)
			randomDistance = 0;
	}

	void Update () {
		currentDistanceNum += GlobalData.scrollSpeed * Time.timeScale;
		if (currentDistanceNum >= randomDistance) {
			// The counter and threshold still reset when the spawn is skipped.
			if (upgradeValue != 0) {
				Create ();
			}
			currentDistanceNum = 0;
			randomDistance = createDistance + Random.Range (-distanceRandomOffset, distanceRandomOffset);
			if (randomDistance < 2)
				randomDistance = 2;
		}
	}

	void Create () {
		if (GlobalData.currentStageStatus != GameStatus.FLY && GlobalData.currentStageStatus != GameStatus.FLY_EVENT)
			return;

		// Sets x to twice the orthographic size, y to groundY and z to -2. SetParent with false
		// treats these as local coordinates.
		Vector3 localPosition = new Vector3 (Camera.main.orthographicSize * 2, GlobalData.groundY, -2);
		targetObject = Instantiate (charactor, localPosition, transform.rotation) as GameObject;
		targetObject.transform.SetParent (transform, false);
		// The prefab must carry a CharactorHandler.
		targetObject.GetComponent<CharactorHandler> ().SetColor (color);
	}
}
