/*
 * Throws ice stocks automatically by spawning the EisStock prefab at this object's position with a
 * random angle and force. The next stock is spawned only after the current one reports stoped.
 * Once a throw has stopped and at least trys stocks are on the field, all of them are removed,
 * leaving the detached particle children of their ParticleGizmo behind, and the Daube is moved
 * back to its starting position.
 */
using UnityEngine;

public class RandomSchuss : MonoBehaviour {
public GameObject EisStock;
private GameObject neuerEisstock;
private GameObject[] stocks;
private GameObject daube;
private bool nextStock = true;
public float maxKraft = 1500;
public float minKraft = 500;
public float maxAngle = 2.5f;
public int trys = 6;
private Vector3 daubepos = Vector3.zero;
void Start () 
{
	daube = GameObject.FindGameObjectWithTag("Daube");
	daubepos = daube.transform.position;
}

void Update () 
{
	stocks = GameObject.FindGameObjectsWithTag ("Stock");
	if(nextStock)
	{
		neuerEisstock = (GameObject) Instantiate(EisStock);
		neuerEisstock.transform.position = transform.position;
		neuerEisstock.GetComponent<EisStock>().startangle = Random.Range(-maxAngle,maxAngle);
		neuerEisstock.GetComponent<EisStock>().throwforce = Random.Range(minKraft,maxKraft);
		nextStock = false;
	}
	if(neuerEisstock != null)
	{
		if(neuerEisstock.GetComponent<EisStock>().stoped)
		{
			nextStock = true;
		}
	}
	if(nextStock && stocks.Length >= trys)
	{
		foreach ( GameObject stock in stocks )
        {
        	if(stock.GetComponent<EisStock>().ParticleGizmo != null)
        	{
				GameObject Particle = (GameObject)Instantiate(stock.GetComponent<EisStock>().ParticleGizmo, stock.transform.position, stock.transform.rotation);
				Transform[] allGizmos = Particle.GetComponentsInChildren<Transform> ();
				foreach ( Transform gizmo in allGizmos ) 
				{
					// Unparenting lets the particle children survive the Destroy of their parent
					// below.
					gizmo.parent = null;
				}
				Destroy(Particle);
        	}
			Destroy(stock);
		}
		daube.transform.position = daubepos;
	}
}
}
