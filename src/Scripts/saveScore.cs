using UnityEngine;
using MySql.Data.MySqlClient;

public class saveScore : MonoBehaviour {

	public int score=-1;
	// Use this for initialization
	void Start () {
		// Keeps this object and its score alive across scene loads.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
