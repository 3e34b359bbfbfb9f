/*
 * Hands out reusable effect objects by TypePooling: each type gets a list created on first
 * request, the first inactive object in it is reused, and a new prefab instance is added when all
 * are active. Callers position and activate the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// controller object pooling
public class PoolingController : MonoBehaviour
{

	IDictionary<TypePooling,List<GameObject>> poolingGos;

	/// <summary>
	/// Parallel arrays: the prefab for a type sits at the same index as that type.
	/// </summary>
	public TypePooling[] typePooling;
	public GameObject[] preGoPooling;

	// parent prefab
	public Transform parentPrefabs;

	// Use this for initialization
	void Start ()
	{
		poolingGos = new Dictionary<TypePooling, List<GameObject>>();
	}

	public GameObject GetGoPooling(TypePooling typePooling)
	{
		// effect player hit is not pooled
		if(typePooling == TypePooling.PlayerHit)
		{
			// PlayerHit gets a new instance on every call and is never stored.
			GameObject goHelp = Instantiate(preGoPooling[FindIndexTypeHelp(typePooling)]);
			goHelp.transform.parent = parentPrefabs;
			return goHelp;
		}

		List<GameObject> helpGoPooling;
		if(poolingGos.TryGetValue(typePooling,out helpGoPooling))
		{
			helpGoPooling = poolingGos[typePooling];
		}
		else{
			helpGoPooling = new List<GameObject>();
			poolingGos.Add(typePooling,helpGoPooling);
		}
		
		GameObject tempGoPooling = null;
		
		for(int i =0 ; i < helpGoPooling.Count ; i++)
		{
			if(!helpGoPooling[i].activeInHierarchy)
			{
				tempGoPooling = helpGoPooling[i];
				break;
			}
		}
		
		if(tempGoPooling == null)
		{
			tempGoPooling = Instantiate(preGoPooling[FindIndexTypeHelp(typePooling)]);
			tempGoPooling.transform.parent = parentPrefabs;
			helpGoPooling.Add(tempGoPooling);
		}


		return tempGoPooling;
	}

	// method find index pre prefabs help
	private int FindIndexTypeHelp(TypePooling typePooling)
	{
		for(int i =0; i < this.typePooling.Length ; i++)
		{
			if(this.typePooling[i] == typePooling)
			{
				return i;
			}
		}
		// A type not in the array falls back to the first prefab.
		return 0;
	}
	
}
