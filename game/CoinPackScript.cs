/*
 * Init shows the pack with a chance of 1 in Chance: the int form of Random.Range excludes its
 * upper bound, giving 1..Chance, so the default 2 means even odds. Start must run before Init.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class CoinPackScript : UnityEngine.MonoBehaviour {
	public int Chance;
	private GameObject Pack;

	public CoinPackScript()
	{
		Chance = 2;
	}

	public virtual void Start()
	{
		Pack = transform.Find("Pack").gameObject;
	}

	public virtual void Init()
	{
		var rand = UnityEngine.Random.Range(1, Chance + 1);

		if (rand == 1)
			Pack.SetActiveRecursively(true);
		else
			Pack.SetActiveRecursively(false);
	}
}
