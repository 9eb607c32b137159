/*
 * Supplies one SQLiteManager component, found on or added to a GameObject named SQLiteManager on
 * first access. Once Start runs, that object is kept alive across scene loads.
 */
using UnityEngine;

public class SQLiteManager : MonoBehaviour
{	
	private SQLiteManager(){}
	private static SQLiteManager instance = null;
	
	public static SQLiteManager Instance
	{
		get {
			if (instance == null) {
				GameObject gameObject = GameObject.Find ("SQLiteManager");
				if (gameObject == null) {
					gameObject = new GameObject ("SQLiteManager");
				}

				instance = gameObject.GetComponent<SQLiteManager>();
					
				if (instance == null)
					{
						instance = gameObject.AddComponent("SQLiteManager") as SQLiteManager;
						
					}
				
			}
			return instance;
		} 
	}
	
	
	
	
	
    // Use this for initialization
    void Start()
    {
		  DontDestroyOnLoad (gameObject);
					
	
    }

    

	 
	
	 
}
