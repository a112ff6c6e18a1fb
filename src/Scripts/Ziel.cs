/*
 * Measures how far the thrown stone lies from the target centre on the x-z plane and scores that
 * throw by ring. It refreshes the list of objects tagged "Stock" each frame for SceneController,
 * and shows an overhead close-up camera while the stone is near.
 */
using UnityEngine;

public class Ziel : MonoBehaviour {
	
    public GameObject myCamera;
    public Transform wurfStein;

	public GameObject[] stocks;

	
	public int Punkte;
	public float distance;
    public float cameraHeight = 3.0f;
    public float showDistance = 5.0f;
    public Vector2 zielPos = new Vector2(0, 0);
    Vector2 steinPos = new Vector2(0, 0);

	//Radien der einzelnen Ringen

	public float Ring10Radius=0.25f;
	public float Ring8Radius=0.55f;
	public float Ring6Radius=0.85f;
	public float Ring4Radius=1.15f;
	public float Ring2Radius=1.45f;
	public float StockRadius=0.135f;


	void Start()
	{
		if (myCamera == null)
			myCamera = createCamera();
		//Nahaufnahme: über der Zielmitte, nach unten blickend
		myCamera.transform.position = new Vector3(zielPos.x, cameraHeight, zielPos.y);
		// An x rotation of 90 degrees points the camera straight down.
		myCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
	}

	void Update()
	{
		// Rebuilt every frame, so stones that were spawned or destroyed are reflected.
		stocks = GameObject.FindGameObjectsWithTag("Stock");
		if (wurfStein)
		{
			steinPos = new Vector2(wurfStein.position.x, wurfStein.position.z);
			distance = Vector2.Distance(zielPos, steinPos);
			// Rings are tested innermost first; e.g. distance 1.0 fails 0.25, 0.55 and 0.85 and
			// scores 4.
			Punkte = distance <= Ring10Radius ? 10 : distance <= Ring8Radius ? 8 : distance <= Ring6Radius ? 6 : distance <= Ring4Radius ? 4 : distance <= Ring2Radius ? 2 : 0;
		}
		//Nahaufnahme, solange der Stein nahe am Ziel ist
		myCamera.camera.enabled = wurfStein && distance <= showDistance;
	}

	/// <summary>
	/// Fallback used when no camera is assigned in the inspector.
	/// </summary>
	private GameObject createCamera()
	{
		
		GameObject cameraObject = new GameObject();
		cameraObject.AddComponent<Camera>();
		return cameraObject;
	}

}
