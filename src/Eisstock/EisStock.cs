/*
 * Simulates a thrown ice stock. Start pushes its Rigidbody once, and FixedUpdate brakes it against
 * its motion until it is slow. After at least three seconds it is frozen and stoped is set, which
 * RandomSchuss polls before the next throw. Stock-tagged objects also get slide and impact sounds
 * driven by their speed.
 */
using UnityEngine;

public class EisStock : MonoBehaviour
{
public float startangle = 0.0f;
public float throwforce = 1.0f;
public bool stoped = false;
public float brakeforce = 1.0f;
public float stopforce = 0.1f;
private float Timer = 0.0f;
public Vector3 Wind;
public GameObject ParticleGizmo;
private AudioSource sound;
public AudioClip impaktSound;
private AudioSource pock;

void Start () 
{
	if(gameObject.GetComponent<Rigidbody>() == null)
	{
		gameObject.AddComponent<Rigidbody>();
	}
	if(gameObject.tag == "Stock")
	{
		sound = gameObject.GetComponent<AudioSource>();
		pock = gameObject.AddComponent<AudioSource>();
		pock.clip = impaktSound;
		pock.rolloffFactor = 2f;
		pock.minVolume = 0.5f;
		pock.maxVolume = 5f;
		pock.loop = false;
	}
	Vector3 ThrowForce = new Vector3 (0.0f, 0.0f, throwforce);
	// Turns the push about the Y axis, so with startangle 90 the force (0,0,F) becomes (F,0,0).
	ThrowForce = Quaternion.Euler(0.0f,startangle,0.0f)*ThrowForce;
	rigidbody.AddForce(ThrowForce);
}

void FixedUpdate ()
{
	Vector3 BrakeForce = Vector3.zero;
	// Slower stones get no brake and are halted only once Timer passes three seconds, so a stone
	// cannot be frozen in its first three seconds.
	if(Vector3.Magnitude(rigidbody.velocity) > stopforce)
	{
		//Bremsen
		BrakeForce += -Vector3.Normalize(rigidbody.velocity)*brakeforce;
		if(!stoped)
		{
			if(rigidbody.velocity.x < 0.05f && rigidbody.velocity.x > -0.05f)
			{
				BrakeForce += (new Vector3(((Quaternion.Euler(0.0f,startangle,0.0f)*rigidbody.velocity).x),0.0f,0.0f))*800f;
			}
			//Sound
			if(gameObject.tag == "Stock" && Vector3.Magnitude(rigidbody.velocity) > 1f)
			{
				// At speed 5 this gives pitch 0.5 + 0.2 * 5 = 1.5 and volume 5 / 2 = 2.5.
				sound.pitch = 0.5f + 0.2f * Vector3.Magnitude(rigidbody.velocity);
				sound.volume = Vector3.Magnitude(rigidbody.velocity)/2;
			}
		}
	}else if(Timer > 3f)
	{
		rigidbody.velocity = Vector3.zero;
		stoped = true;
		if(gameObject.tag == "Stock")
		{
			sound.Stop();
		}
	}
	if(!stoped)
	{
		rigidbody.AddForce(BrakeForce,ForceMode.Force);
	}
	Timer += Time.fixedDeltaTime;
}

void OnCollisionEnter (Collision hit) 
{
	//Sound
	if(gameObject.tag == "Stock")
	{
		pock.PlayOneShot(impaktSound);
		pock.volume = Vector3.Magnitude(rigidbody.velocity)/2;
		pock.pitch = 0.5f + 0.2f * Vector3.Magnitude(rigidbody.velocity);
	}
	if(hit.collider.tag == "Stock" || hit.collider.tag == "Daube")
	{
		// Only impacts faster than five times stopforce pass half of this stock's velocity,
		// mirrored on the contact normal, to the hit body.
		if(Vector3.Magnitude(rigidbody.velocity) > stopforce*5)
		{
			ContactPoint contact = hit.contacts[0];
        	hit.collider.rigidbody.velocity = Vector3.Reflect(rigidbody.velocity/2, contact.normal);
		
			rigidbody.velocity = Vector3.Reflect(-rigidbody.velocity/2, contact.normal);
			print ("collide");
		}
		
	}
}
}
