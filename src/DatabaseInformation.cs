/*
 * Groups plain data holders as nested classes with public fields and no behaviour, so other code
 * fills and reads them directly. The equipment, power-up and weapon item types pair ownership
 * flags and currentlevel with a list of per-level rows. Weapons and PowerUps hold the same stats
 * flattened into one object. WorldsLockInfo nests its LevelsLockInfo rows, and WavesInfo nests a
 * pool of BirdsInfo. Every list and array field starts null, so whoever builds an instance must
 * assign it before iterating it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatabaseInformation {

	public class FrenzyBirds
	{
		public int frenzyBirds;
		public int frenzyMaxBirds;
	}




	public class ArmoryEquipmentsUpgrades
	{
		public int level;
		public int upgrade1;
		public int upgrade2;
		public int coins;
		public int gems;
	}

	public class ArmoryEquipments
	{
		public int id;
		public string name;
		public int currentlevel;
		public bool purchased;

		/// <summary>
		/// Each row carries its own level number and its price in coins and gems. The list is null
		/// until assigned.
		/// </summary>
		public  List<ArmoryEquipmentsUpgrades> upgrades; 
	}

	


	public class ArmoryPowerUpsUpgrades
	{
		public int level;
		public float cooldown;
		public float time;
		public int elements;
		public float radius;
		public int coins;
		public int gems;
	}

	public class ArmoryPowerUps
	{
		public int id;
		public string name;
		public int currentlevel;
		public bool unlocked;
		public bool purchased;
		public bool equipped;

		public  List<ArmoryPowerUpsUpgrades> upgrades; 
	}
	



	public class ArmoryWeaponsUpgrades
	{
		public int level;
		public int ammo;       
		public int clip;       
		public float reload;     
		public float radius;     
		public float damage;     
		public int Coins;    
		public int Gems;   
	}


	public class ArmoryWeapons
	{
		public int id;
		public string name;
		public int currentlevel;
		public bool unlocked;
		public bool purchased;
		public bool equipped;

		/// <summary>
		/// Same shape as the other upgrade lists: one ArmoryWeaponsUpgrades row per entry, and null
		/// until assigned.
		/// </summary>
		public  List<ArmoryWeaponsUpgrades> upgrades;               
	}




	public class Holders
	{
		public int id;
		public string name;  
		public bool unlocked;
		public int weaponid;
		public int gems;
	}



	public class WorldsLockInfo
	{
		public int id;
		public string name;
		public bool is_active;
		public bool first_monument_active;
		public string first_monument_name;
		public bool second_monument_active;
		public string second_monument_name;
		public int stars; 

		/// <summary>
		/// Null until assigned. It holds per-level lock state, and each row has its own stars and
		/// is_frenzy flag.
		/// </summary>
		public  List<LevelsLockInfo> levels_lock;  
	}


	public class LevelsLockInfo
	{
		public int id;
		public string name;
		public bool is_active;  
		public int stars;
		public bool is_frenzy;
	}
	

	
	public class LevelInfo
	{
		public int id;
		public string name;
		public int world_id;      
		public int wave_number;   
		public float cam_pos_x;    
		public float cam_pos_y;    
		public float cam_pos_z;    
		public float cam_rot_x;    
		public float cam_rot_y;    
		public float cam_rot_z;   
		public bool is_active;      
		public bool boss_level;     
		public bool mini_boss_level;
		public bool frenzy_level;
		public int timeOfDay;     
		/// <summary>
		/// The array reference is null until assigned, and no length is fixed here.
		/// </summary>
		public float[] range;     

	}

	public class PlaneInfo
	{
		public int id;
		public int level_id;      
		public int world_id;      
		public float pos_x;    
		public float pos_y;    
		public float pos_z;    
	}

	
	public class BirdsInfo
	{
		public int id;
		public string name;  
		public float speed;	
		public bool wavy_mvt;	
		public int wave_difficulty;
		public string wave_location;
		public float health; 	
		public bool can_shoot;  		
		public int damage;	
		public float reload;	
		public int coins;	
		public int gems;	
		public int xp;	
		public int number;	
		
	}
	
	
	public class WavesInfo
	{
		public int id;
		public int level_id;
		
		
		
		/// <summary>
		/// Null until assigned. Each BirdsInfo entry carries a number field next to its stats.
		/// </summary>
		public  List<BirdsInfo> birds_pool;
	}

	
	
	
	/// <summary>
	/// Flat counterpart of ArmoryWeapons: the ownership flags plus one row of ArmoryWeaponsUpgrades
	/// fields, keeping the capitalised Coins and Gems names.
	/// </summary>
	public class Weapons
	{
		public int id;
		public string name;
		public bool unlocked;
		public bool purchased;
		public bool equipped;

		public int level;
		public int ammo;       
		public int clip;       
		public float reload;     
		public float radius;     
		public float damage;     
		public int Coins;    
		public int Gems;    
		
	}

	
	/// <summary>
	/// Flat counterpart of ArmoryPowerUps: the flags plus one row of ArmoryPowerUpsUpgrades fields.
	/// </summary>
	public class PowerUps
	{
        public int id;
        public string name;
        public bool unlocked;
        public bool purchased;
        public bool equipped;
		
		public int level;
		public float cooldown;
		public float time;
		public int elements;
		public float radius;
		public int coins;
		public int gems;
		
	}

	

	
	public class PlayerInfo
	{
		public int coins;
		public int gems;
		public int xp;        
		public int nextxp;        
		public int health;
		public int rank;
		public int coins_perc;
		public int reload_perc;
		public int cooldown_perc;
	}

	
	public class RankInfo
	{
		public int coins;       
		public int gems;       
	}

	/// <summary>
	/// The Vector3 position is why this file imports UnityEngine, and world_id and level_id tie
	/// each position to one stage.
	/// </summary>
	public class ExposiveElements
	{
		public int world_id;
		public int level_id;
		public Vector3 position;
	}
}
