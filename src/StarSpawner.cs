using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Free drive stars (scene "StarSpawn"): one star at a time at a random spawn point. Driving within
/// collectDistance collects it; an uncollected star expires after GameConstants.StarSelfDestructTime
/// seconds, and the next one appears GameConstants.StarsRespawnTime seconds after either. Compass
/// points at spawnedStars[0], which stays in the list (destroyed, so == null) between stars.
/// </summary>
public class StarSpawner : MonoBehaviour
{
	public static StarSpawner starSpawn;
	public List<GameObject> spawnedStars = new List<GameObject>();
	public GameObject starPrefab;
	public Transform[] spawnPoints;
	public float collectDistance = 3f;
	float timer;

	void Awake()
	{
		starSpawn = this;
		spawnedStars.Clear();
		spawnedStars.Add(null);
		Spawn();
	}

	void Spawn()
	{
		Transform point = spawnPoints.Length > 0 ? spawnPoints[Random.Range(0, spawnPoints.Length)] : transform;
		spawnedStars[0] = Instantiate(starPrefab, point.position, point.rotation) as GameObject;
		spawnedStars[0].SetActive(true);
		timer = GameConstants.StarSelfDestructTime;
	}

	void Update()
	{
		timer -= Time.deltaTime;
		GameObject star = spawnedStars[0];
		if (star == null)
		{
			if (timer <= 0)
			{
				Spawn();
			}
			return;
		}
		GameManager gm = GameManager.gameManager;
		if (gm != null && gm.myCar != null && Vector3.Distance(gm.myCar.transform.position, star.transform.position) < collectDistance)
		{
			GameConstants.collectedStars++;
			gm.starCollectedInFreeDrive++;
			if (UIManager.ui != null)
			{
				UIManager.ui.UpdateStars();
			}
		}
		else if (timer > 0)
		{
			return;
		}
		Destroy(star);
		timer = GameConstants.StarsRespawnTime;
	}
}
