/*
 * Runs one round of an ice-stock throwing game as a per-frame state machine driven by phase. Phase
 * 0 aims with the mouse, phase 1 takes the force from an oscillating bar and spawns a stone on
 * click, and phase 2 scores all stones and waits for a click to start the next try. Ziel supplies
 * the stone list, ring radii and the current throw's distance, and SmoothFollowEisStock2 gets the
 * new stone as its camera target. Once trys reaches zero and the last stone has stopped or is
 * gone, OnGUI shows a score screen that keeps the best score on the saveScore object.
 */
using UnityEngine;
using MySql.Data.MySqlClient;

public class SceneController : MonoBehaviour {

	public GameObject EisStock;
	public SmoothFollowEisStock2 follow;
	public Ziel ziel;
	public Transform ZielWinkel;
	public Texture2D LadebalkenBGR;
	public Texture2D LadebalkenGraphic;
	/// <summary>
	/// Length of the force bar, set in Start to maxKraft - minKraft (1300 with the defaults);
	/// ZeitbalkenStand swings between 0 and this value.
	/// </summary>
	public float startZeitbalken=0;
	public float ZeitbalkenStand=0;
	public float maxWinkel=3.5f;
	public float sensivity=1;
	public float winkelFactor=2f;
	public float balkenSpeed = 2000;
	public int direction=1; //das Vorzeichen der Balkengeschwindigkeit
	public int phase=0; //Aktuelle Phase des Spieles -> 0: winkelwählen; 1: Kraft wählen/auslösen; 2: Auswertung
	public float maxKraft = 2000;
	public float minKraft=700;
	/// <summary>
	/// Remaining throws; decremented after each evaluated throw, and the game ends when it reaches
	/// zero.
	/// </summary>
	public int trys=6;
	/// <summary>
	/// Sum of ring points of all stones on the target, rebuilt from zero every frame in phase 2.
	/// </summary>
	private int Punkte = 0;
	private GameObject neuerEisstock;
	public Vector3 Wind=Vector3.zero;
	private Vector3 CameraPos;
	private Quaternion CameraRot;
	public GUISkin Skin;
	private string Name="Name";
	private string Mail="E-Mail";
	public Texture2D MouseKlick;
	public Texture2D MouseMove;
	/// <summary>
	/// Once true it stays true until the level reloads; it hides the in-game HUD and shows the
	/// score screen.
	/// </summary>
	public bool Auswertung = false;
	private bool senden=false;
	private float sendTimer = 5;
	public GameObject ScorePoster;

	public AudioClip klatschen;
	public AudioSource Source;
	/// <summary>
	/// Lets the applause sound play only once per throw; reset when a new stone is thrown.
	/// </summary>
	bool klatschenb = false;
	private saveScore savescore;


	// Use this for initialization
	void Start () {
		startZeitbalken=maxKraft-minKraft;
		// The start camera pose is stored so phase 0 can put the main camera back after the follow
		// script has moved it.
		CameraPos= GameObject.FindGameObjectWithTag ("MainCamera").transform.position;
		CameraRot= GameObject.FindGameObjectWithTag ("MainCamera").transform.rotation;
		this.Source = this.gameObject.AddComponent<AudioSource>();
		// Requires an object named "Scores" with a saveScore component in the scene.
		savescore = GameObject.Find ("Scores").GetComponent<saveScore> ();

	}
	
	// Update is called once per frame
	void Update () {
		//Balken bewegung
		ZeitbalkenStand += balkenSpeed*direction*Time.deltaTime;
		// Direction flips only after a bound has been crossed, so the value can overshoot by one
		// frame's step; at 2000 units per second and 60 fps that is about 33.
		if (ZeitbalkenStand < 0 && direction < 0) {
			direction = 1;
		}
		if (ZeitbalkenStand > startZeitbalken && direction > 0) {
			direction = -1;
		}


		if (trys > 0) {
			#region Winkel wählen
			if (phase == 0) {
						// Clearing the target stops SmoothFollowEisStock2, so the camera reset
						// below is not overridden.
						follow.target = null;
						GameObject.FindGameObjectWithTag ("MainCamera").transform.position = CameraPos;
						GameObject.FindGameObjectWithTag ("MainCamera").transform.rotation = CameraRot;
                ZielWinkel.GetComponentInChildren<Renderer>().enabled = true;
						this.ziel.myCamera.camera.enabled = false;
						float rotX = Input.GetAxis ("Mouse X") * sensivity;
						ZielWinkel.eulerAngles += new Vector3 (0, rotX, 0);
						float winkel = ZielWinkel.eulerAngles.y;
						// eulerAngles.y is in 0..360, and mapping it to -180..180 lets the check
						// below limit the aim to 60 degrees either side; e.g. 350 becomes -10 and
						// is kept, while 290 becomes -70 and snaps back to 0.
						if (winkel > 180) {
							winkel -= 360;
						}
						if (Mathf.Abs (winkel) > 60)
								ZielWinkel.eulerAngles = new Vector3 (0, 0, 0);
					// Linksklick bestätigt auswahl
					if (Input.GetMouseButtonDown (0)&&Time.time>1) {
						// The return keeps the same click, still reported as pressed this frame,
						// from also throwing in the phase 1 block below; Time.time > 1 ignores
						// clicks in the first second.
						phase = 1;
						return;
					}		
			}

			#endregion

			#region Eisstock werfen

			if (phase == 1) {
					if (Input.GetMouseButtonDown (0)) {
							neuerEisstock = (GameObject)Instantiate (this.EisStock);
							neuerEisstock.transform.position = transform.position;
							neuerEisstock.GetComponent<EisStock> ().startangle = ZielWinkel.eulerAngles.y;
							// The bar value is offset by minKraft, so the force runs from about
							// 700 to 2000 with the defaults.
							neuerEisstock.GetComponent<EisStock> ().throwforce = ZeitbalkenStand + minKraft;
							neuerEisstock.GetComponent<EisStock> ().Wind = Wind;
							follow.target = neuerEisstock.transform;
							ziel.wurfStein = neuerEisstock.transform;
                ZielWinkel.GetComponentInChildren<Renderer>().enabled = false;
							klatschenb = false;
							phase = 2;

					}
			}
			#endregion

			#region Auswertung
			if (phase == 2) {
					// Points are summed over every stone on the target, including earlier throws,
					// so the total reflects the current layout rather than a running sum.
					Punkte = 0;
			foreach (GameObject o in ziel.stocks) {
						
						int dots = 0;
						
						Vector2 position = new Vector2 (o.transform.position.x, o.transform.position.z);
						float distance = Vector2.Distance (ziel.zielPos, position);
						// The checks run from the outer ring inward and each overwrites the last,
						// so the innermost matching ring wins; e.g. distance 0.5 passes the 2, 4
						// and 8 checks and ends with 8.
						if (distance <= ziel.Ring2Radius) {
								dots = 2;
						}
						if (distance <= ziel.Ring4Radius) {
								dots = 4;
						}
						if (distance <= ziel.Ring6Radius) {
								dots = 6;
						}
						if (distance <= ziel.Ring8Radius) {
								dots = 8;
						}
						if (distance <= ziel.Ring10Radius) {
								dots = 10;
						}
						Punkte+=dots;
						
						Vector2 vecToZiel = position - ziel.zielPos;
						// A stopped stone outside a rectangle of ±1.5 on x and ±3 on z around the
						// target centre is removed, after it has already been scored.
						if (!(vecToZiel.x <= 1.5 && vecToZiel.x >= -1.5 && vecToZiel.y <= 3 && vecToZiel.y >= -3)) {
								if (o.GetComponent<EisStock> ().stoped) {
										if (o.GetComponent<EisStock> ().ParticleGizmo != null) {
												GameObject rauch = (GameObject)Instantiate (o.GetComponent<EisStock> ().ParticleGizmo, o.transform.position, o.transform.rotation);
												Transform[] trans=rauch.GetComponentsInChildren<Transform>();
												// Children are detached before the effect's root is
												// destroyed, so the smoke particles stay in the
												// scene.
												foreach(Transform t in trans){
													t.parent = null;
												}
												Destroy (rauch);
										}
					
										Destroy (o);
								}
						}

				}
				// A destroyed stone compares equal to null in Unity, so if the thrown stone was
				// removed above, the next click advances at once.
				if (neuerEisstock != null) {
						if (neuerEisstock.GetComponent<EisStock> ().stoped) {
								// Applause plays when the stopped stone lies within 0.5 of the
								// centre.
								if (ziel.distance < 0.5f && !klatschenb) {
										Source.PlayOneShot (klatschen);
										klatschenb = true;
								}
								if (Input.GetMouseButtonDown (0)) {

										phase = 0;
										trys--;
								}
						}
				} else {
						if (Input.GetMouseButtonDown (0)) {
								phase = 0;
								trys--;
						}
				}
			}
			#endregion

		} else {
			//wenn es keine Versuche mehr gibt
			if(neuerEisstock==null){

				// After the last try, the score screen starts only when the last stone has stopped
				// or no longer exists.
				Auswertung=true;						
			}else{

				if(neuerEisstock.GetComponent<EisStock>().stoped){
					Auswertung=true;
				}
			}
		}
		if(Auswertung){
				// Keeps the close-up camera off while the score screen is shown.
				this.ziel.myCamera.camera.enabled = false;			
		}

		if (senden == true) {
				sendTimer -= Time.deltaTime;
				if (sendTimer <= 0)
						Application.LoadLevel ("Bahn01");
		}
	}
	//Ingame menü

	void OnGUI() {
		if(Skin!=null){
			GUI.skin=Skin;
		}
		if (!Auswertung) {
				#region Ladebalken
				if (phase == 1) {
						// Avoids dividing by zero when maxKraft equals minKraft.
						if(startZeitbalken!=0){
							Rect posLadebalken = new Rect (Screen.width - 20 - LadebalkenBGR.width*2, Screen.height - 8 - LadebalkenBGR.height, LadebalkenBGR.width + 30, LadebalkenBGR.height);
							GUI.BeginGroup (posLadebalken);
							posLadebalken.x = 0;
							posLadebalken.y = 0;

							GUI.Label (posLadebalken, LadebalkenBGR);
							// The inner group's height is the filled fraction of the graphic, and
							// the label inside is shifted up so only its bottom part shows, making
							// the bar fill upward; with a 200-pixel graphic and ZeitbalkenStand
							// 650 of 1300, the group is 100 high and starts 120 below the top.
							posLadebalken.y = posLadebalken.y + (LadebalkenGraphic.height - LadebalkenGraphic.height / startZeitbalken * ZeitbalkenStand) + 20;
							posLadebalken.height = LadebalkenGraphic.height / startZeitbalken * ZeitbalkenStand;
							GUI.BeginGroup (posLadebalken);
							posLadebalken.y = posLadebalken.height - LadebalkenGraphic.height - 20;
							posLadebalken.height = LadebalkenGraphic.height;
							GUI.Label (posLadebalken, LadebalkenGraphic);
							GUI.EndGroup ();
							GUI.EndGroup ();
							if (ZeitbalkenStand < 0) {
					
							}
						}
				}
				#endregion

				int width = 200;
				Rect RA = new Rect (0, 0, Screen.width, 50);
				Rect labelRect = new Rect (20, 10, width, 30);
				GUI.BeginGroup (RA);
				RA.x = 0;
				RA.y = 0;
				GUI.Box (RA, "");	
				GUI.Label (labelRect, "Shots: " + trys);
				labelRect.x += width;
				GUI.Label (labelRect, "Distance: " + ziel.distance.ToString ("N2"));
				labelRect.x += width;
				GUI.Label (labelRect, "Last Score: " + ziel.Punkte);
				labelRect.x += width;
				GUI.Label (labelRect, "Total Score: " + Punkte);
				labelRect.x += width;
				GUI.EndGroup ();

				Rect RMouse = new Rect ((Screen.width - 600) / 2, 49, 600, 50);
				GUI.BeginGroup (RMouse);
				RMouse.x = 0;
				RMouse.y = 0;
				if (phase == 0) {
						GUI.Box (RMouse, "");
						Rect labelRectMouse = new Rect (20, 10, 300, 40);
						GUI.Label (labelRectMouse, "Move the mouse to aim:");
						Rect labelRectMouse2 = new Rect (200, 5, 300, 40);
						GUI.Label (labelRectMouse2, MouseMove);
						Rect labelRectMouse3 = new Rect (320, 10, 300, 40);
						GUI.Label (labelRectMouse3, "Click to define the throw power:");
						Rect labelRectMouse4 = new Rect (560, 5, 300, 40);
						GUI.Label (labelRectMouse4, MouseKlick);
				}
				if (phase == 1) {
						GUI.Box (RMouse, "");
						Rect labelRectMouse = new Rect (20, 10, 300, 40);
						GUI.Label (labelRectMouse, "Click to throw:");
						
						Rect labelRectMouse2 = new Rect (140, 5, 300, 40);
						GUI.Label (labelRectMouse2, MouseKlick);
				}
				if(phase==2){
					if(neuerEisstock==null){
						GUI.Box (RMouse, "");
						Rect labelRectMouse = new Rect (20, 10, 300, 40);
						GUI.Label (labelRectMouse, "Click for next shot:");
						Rect labelRectMouse2 = new Rect (170, 5, 300, 40);
						GUI.Label (labelRectMouse2, MouseKlick);
					}else{
						if(neuerEisstock.GetComponent<EisStock>().stoped){
							GUI.Box(RMouse,"");
							Rect labelRectMouse=new Rect(20,10,300,40);
							GUI.Label(labelRectMouse, "Click for next shot:");
							Rect labelRectMouse2=new Rect(170,5,300,40);
							GUI.Label(labelRectMouse2, MouseKlick);
						}
					}
				}
				GUI.EndGroup ();
		} else {
				Rect scoring = new Rect ((Screen.width - 370) / 2, (Screen.height - 400) / 2, 370, 400);
				GUI.BeginGroup (scoring);
				scoring.x = 0;
				scoring.y = 0;
				GUI.Box (scoring, "");

				// The best score lives on the saveScore object, which survives level loads, so it
				// carries over retries; its starting value of -1 is replaced by any score.
				if (Punkte > savescore.score) {
										savescore.score = Punkte;
				}
				Rect infolabel = new Rect (20, 20, scoring.width - 40, scoring.height - 40);

				GUI.Label (infolabel, "Scoring:" + "\n" + "\n" + "Congratulation!" + "\n" + "You made a score of:" + "\n" + Punkte + " " + "\n" + "\n"+ "Your Rank:"+"\n"+getRank(Punkte)+ "\n"+ "\n"+"Best Try:"+"\n"+savescore.score+"\n"+"\n"+"Rank:"+"\n"+getRank(savescore.score));
				Rect RetryButton = new Rect (scoring.width - 120, scoring.height - 50, 100, 30);
			
				if(GUI.Button(RetryButton,"Retry")){
					Application.LoadLevel("Bahn01");
				}
				GUI.EndGroup ();
		}
	}


	/// <summary>
	/// Maps a score to a title by disjoint ranges; any value not covered, such as 5, 39 or anything
	/// above 48, falls through to "You are good!".
	/// </summary>
	private string getRank(int score){
				string rankrueck="";
				if (score <= 4) {
						rankrueck = "Frozen babyworm!";
				}
		if (score >= 6 && score <= 10) {
			rankrueck = "Worm in the rain!";
				}
		if (score >= 12 && score <= 16) {
			rankrueck = "Frog in the Snow!";
				}
		if (score >= 18 && score <= 22) {
			rankrueck = "Cold Dog!";
				}
		if (score >= 24 && score <= 30) {
			rankrueck = "Polar Bear!";
				}
		if (score >= 32 && score <= 38) {
			rankrueck = "Advanced ice smoker!";
				}
		if (score == 40) {
			rankrueck = "Professional game owner!";
				}
		if (score == 42) {
			rankrueck = "Incredible Challenger!";
				}
		if (score == 44) {
			rankrueck="Awesome Champion!";
				}
		if (score == 46) {
			rankrueck = "God of Curling!";
				}
		if (score == 48) {
			rankrueck = "Awesome God of Gods of Icesports!";
				}
				if (rankrueck == "") {
					rankrueck="You are good!";
				}
				return rankrueck;
	}

}
