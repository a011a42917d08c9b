/*
 * Keeps a name-keyed table of prefab references assigned in the inspector and spawns copies of
 * them. Awake fills the table from the public fields, where each model is paired with a matching
 * Reflection prefab. LoadItem builds the table itself if Awake has not run yet. It then looks the
 * name up and instantiates the prefab at the given position with an Euler rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabRefs : DRAVATROSingleManager<PrefabRefs> {

	public GameObject AudiA4;
	public GameObject AudiA4Reflection;
	public GameObject Giulia;
	public GameObject GiuliaReflection;
	public GameObject AudiTTRS;
	public GameObject AudiTTRSReflection;
	public GameObject BMW_M4;
	public GameObject BMW_M4Reflection;
	public GameObject bmw_1;
	public GameObject bmw_1Reflection;
	public GameObject BMW_e39;
	public GameObject BMW_e39Reflection;
	public GameObject ChevroletCamaro;
	public GameObject ChevroletCamaroReflection;
	public GameObject Ferrari488;
	public GameObject Ferrari488Reflection;
	public GameObject FordFiesta;
	public GameObject FordFiestaReflection;
	public GameObject FordFocusRS;
	public GameObject FordFocusRSReflection;
	public GameObject HondaS2000;
	public GameObject HondaS2000Reflection;
	public GameObject MiniCooper;
	public GameObject MiniCooperReflection;
	public GameObject MitsubishiLancerEvoX;
	public GameObject MitsubishiLancerEvoXReflection;
	public GameObject Porche911;
	public GameObject Porche911Reflection;
	public GameObject RenaultMeganeCoupe;
	public GameObject RenaultMeganeCoupeReflection;
	public GameObject SeatLeonFR;
	public GameObject SeatLeonFRReflection;
	public GameObject smart_fortwo;
	public GameObject smart_fortwoReflection;
	public GameObject ToyotaGT86;
	public GameObject ToyotaGT86Reflection;
	public GameObject VWAmarok;
	public GameObject VWAmarokReflection;
	public GameObject VWGolfR;
	public GameObject VWGolfRReflection;
	public GameObject VWScirocco;
	public GameObject VWSciroccoReflection;
	public GameObject LamborghiniHurcan;
	public GameObject LamborghiniHurcanReflection;

	/// <summary>
	/// Keys are the field names exactly as written, and lookups are case-sensitive, so "bmw_1" and
	/// "BMW_M4" must be matched letter for letter. The field stays null until Init runs.
	/// </summary>
	Dictionary<string, GameObject> mPrefabsByName;

	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		// Init builds a fresh dictionary on every call, so running it twice is harmless. Add
		// throws ArgumentException on a duplicate key, so each key string must stay unique when a
		// prefab field is added.
		mPrefabsByName = new Dictionary<string, GameObject>();
		// An unassigned inspector field is still added, with a null value. LoadItem then finds the
		// key but returns null instead of throwing.
		mPrefabsByName.Add("AudiA4", AudiA4);
		mPrefabsByName.Add("AudiA4Reflection", AudiA4Reflection);
		mPrefabsByName.Add("Giulia", Giulia);
		mPrefabsByName.Add("GiuliaReflection", GiuliaReflection);
		mPrefabsByName.Add("AudiTTRS", AudiTTRS);
		mPrefabsByName.Add("AudiTTRSReflection", AudiTTRSReflection);
		mPrefabsByName.Add("BMW_M4", BMW_M4);
		mPrefabsByName.Add("BMW_M4Reflection", BMW_M4Reflection);
		mPrefabsByName.Add("bmw_1", bmw_1);
		mPrefabsByName.Add("bmw_1Reflection", bmw_1Reflection);
		mPrefabsByName.Add("BMW_e39", BMW_e39);
		mPrefabsByName.Add("BMW_e39Reflection", BMW_e39Reflection);
		mPrefabsByName.Add("ChevroletCamaro", ChevroletCamaro);
		mPrefabsByName.Add("ChevroletCamaroReflection", ChevroletCamaroReflection);
		mPrefabsByName.Add("Ferrari488", Ferrari488);
		mPrefabsByName.Add("Ferrari488Reflection", Ferrari488Reflection);
		mPrefabsByName.Add("FordFiesta", FordFiesta);
		mPrefabsByName.Add("FordFiestaReflection", FordFiestaReflection);
		mPrefabsByName.Add("FordFocusRS", FordFocusRS);
		mPrefabsByName.Add("FordFocusRSReflection", FordFocusRSReflection);
		mPrefabsByName.Add("HondaS2000", HondaS2000);
		mPrefabsByName.Add("HondaS2000Reflection", HondaS2000Reflection);
		mPrefabsByName.Add("LamborghiniHurcan", LamborghiniHurcan);
		mPrefabsByName.Add("LamborghiniHurcanReflection", LamborghiniHurcanReflection);
		mPrefabsByName.Add("MiniCooper", MiniCooper);
		mPrefabsByName.Add("MiniCooperReflection", MiniCooperReflection);
		mPrefabsByName.Add("MitsubishiLancerEvoX", MitsubishiLancerEvoX);
		mPrefabsByName.Add("MitsubishiLancerEvoXReflection", MitsubishiLancerEvoXReflection);
		mPrefabsByName.Add("Porche911", Porche911);
		mPrefabsByName.Add("Porche911Reflection", Porche911Reflection);
		mPrefabsByName.Add("RenaultMeganeCoupe", RenaultMeganeCoupe);
		mPrefabsByName.Add("RenaultMeganeCoupeReflection", RenaultMeganeCoupeReflection);
		mPrefabsByName.Add("SeatLeonFR", SeatLeonFR);
		mPrefabsByName.Add("SeatLeonFRReflection", SeatLeonFRReflection);
		mPrefabsByName.Add("smart_fortwo", smart_fortwo);
		mPrefabsByName.Add("smart_fortwoReflection", smart_fortwoReflection);
		mPrefabsByName.Add("ToyotaGT86", ToyotaGT86);
		mPrefabsByName.Add("ToyotaGT86Reflection", ToyotaGT86Reflection);
		mPrefabsByName.Add("VWAmarok", VWAmarok);
		mPrefabsByName.Add("VWAmarokReflection", VWAmarokReflection);
		mPrefabsByName.Add("VWGolfR", VWGolfR);
		mPrefabsByName.Add("VWGolfRReflection", VWGolfRReflection);
		mPrefabsByName.Add("VWScirocco", VWScirocco);
		mPrefabsByName.Add("VWSciroccoReflection", VWSciroccoReflection);
	}

	/// <summary>
	/// Returns a new instance named after resourceName, or null when the key maps to an unassigned
	/// prefab. A name that is not in the table makes the indexer throw KeyNotFoundException rather
	/// than return null.
	/// </summary>
	public GameObject LoadItem(string resourceName, Vector3 position, Vector3 rotation) 
	{
		// Covers callers that reach LoadItem before this component's Awake has run.
		if(mPrefabsByName == null)
		{
			Init();
		}

		GameObject source = mPrefabsByName[resourceName];
		// rotation holds Euler angles in degrees; for example, (0, 180, 0) turns the copy half a
		// turn about Y.
		Quaternion rot = Quaternion.Euler(rotation);
		if (source != null)
		{
			source = GameObject.Instantiate(source, position, rot);
			// The stored keys contain no '/', so Split yields one chunk and the name becomes
			// resourceName itself. This replaces the "(Clone)" suffix that Instantiate adds.
			var pathChunks = resourceName.Split('/');
			source.name = pathChunks[pathChunks.Length - 1];
			return source;
		}
		return null;
	}
}
