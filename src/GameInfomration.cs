using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared game state kept across scene loads: the chosen world and level, and the armory data and
/// hints that the main menu loads.
/// </summary>
public class GameInfomration : MonoBehaviour {
	public static GameInfomration gameInfomrationInst;
	public int world;
	public int Level;
	public bool showPacks;
	public List<DatabaseInformation.ArmoryWeapons> armoryWeaponsInformation = new List<DatabaseInformation.ArmoryWeapons>();
	public List<DatabaseInformation.ArmoryPowerUps> armoryPowerUpsInformation = new List<DatabaseInformation.ArmoryPowerUps>();
	public List<DatabaseInformation.ArmoryEquipments> armoryEquipmentsInformation = new List<DatabaseInformation.ArmoryEquipments>();
	public List<string> hints = new List<string>();

	void Awake(){
		gameInfomrationInst = this;
		DontDestroyOnLoad(gameObject);
	}
}
