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


	private GameObject createCamera()
	{
		
		GameObject cameraObject = new GameObject();
		cameraObject.AddComponent<Camera>();
		return cameraObject;
	}

}
