using UnityEngine;

/// <summary>
/// ResetPosition and ScaleSmall are read every frame, so each takes effect while set and is undone
/// once cleared.
/// </summary>
public class Jack_Box_Control : MonoBehaviour {


	public GameObject NullPosition;						//Position in der der SpringEndEffektor auf 0 stehen muss

	public bool ResetPosition;							//Jack Box in Ausgangsposition oder nicht ?!
	public GameObject SpringEndEffector;				//SpringEndEffektor
	public Rigidbody SpringEndEffectorRigidBody;		//Starrer SpringEndEffektor

	public bool ScaleSmall;								//Skalierung der Jack Box runter auf 0.5 ?!

	public Rigidbody[] RigidBodysToAffect;				//Array für ALLE Rigidbodies an der Jack Box
	public GameObject[] BonesToAffect;					//Array für ALLE GameObjects an der Jack Box

	public GameObject Face;								//Gesicht der Jack Box
	public GameObject LastBone;							//Letzter Knochen der Jack Box, wird benutzt um den SpringEndEffektor zu rotieren
	public GameObject TOP;								//Rings um den Hals der Jack Box

	private float Scale = 1.0f;							//Scale Intern

	//*****************************************
	//		START LOOP
	//*****************************************


	void Start () {
	
	}
	
	//*****************************************
	//		UPDATE LOOP
	//*****************************************
	
	void Update () {

		//TOP an Ort und Stelle setzen
		TOP.transform.position = new Vector3(0.0f, -3.5f, 3.5f);		

		//Wenn Jack Box wieder aufgerichtet werden soll
		if(ResetPosition){																//Wenn die Jack Box wieder aufgerichtet werden soll...
			// Kinematic keeps the spring end out of physics, so it stays at NullPosition while the
			// box is set upright.
			SpringEndEffectorRigidBody.isKinematic = true;								//Rigidbody am Spring End Effektor an - Stoppt einwirkung der Physik.

			SpringEndEffector.transform.position = NullPosition.transform.position;
		}

		//Wenn Jack Box liegen soll		
		else{
			SpringEndEffectorRigidBody.isKinematic = false;								//Rigidbody am Spring End Effektor aus - ermöglicht einwirkung der Physik.
		}


		//Wenn die Jack Box kleiner werden soll
		if(ScaleSmall){																	//Wenn die Jack Box liegen soll...
			// Set to the minimum so the regrowth below starts from 0.5.
			Scale = 0.5f;																//Scale wird direkt hart auf 0.5 gesetzt

			// Only set while squashed; the other branch leaves this rotation as it is.
			TOP.transform.eulerAngles = new Vector3(-90f, 0f, -180f);					//Rotation der Top Objektes setzen

			//Komplette Jack Box einfrieren, damit sie starr liegen bleibt
			foreach(Rigidbody ChildObject in RigidBodysToAffect){						//Alle Rigidbodies im Array einzeln einfrieren
				// Frozen every frame while ScaleSmall stays true, so nothing can push the squashed
				// box.
				ChildObject.isKinematic = true;
			}

			// Only the x axis shrinks.
			foreach(GameObject ScaleObject in BonesToAffect){							//Alle GameObjects im Array einzeln schrumpfen
																						//0.5f x - 1f y - 1f z
				ScaleObject.transform.localScale = new Vector3(0.5f,1f,1f);

			}

		}
		//Wenn die Jack Box wieder angehoben wird
		else{
			//Skalierung der Jack Box reguliert durch Zeit
			if(Scale < 1.0f)
			{
				// Grows 0.25 per second, so going from 0.5 back to 1.0 takes two seconds.
				Scale += 0.25f * Time.deltaTime;
			}
			else
			{
				Scale = 1.0f;
			}

			// Scale may pass 1.0 by one frame's step before it is reset; the clamp keeps the bones
			// between 0.5 and 1.0.
			float SAnim = Mathf.Clamp(Scale, 0.5f, 1.0f);								//SAnim legt fest wie klein max oder wie groß Max bzw der Minimal groß // Clamp begrenzt den Wert auf min und max

			//Komplette Jack Box auftauen / anschalten, damit sie beweglich ist & anziehen der Physik
			foreach(Rigidbody ChildObject in RigidBodysToAffect){						//Alle Rigidbodies im Array einzeln auftauen
				// Released every frame while not squashed, so physics drives the box again.
				ChildObject.isKinematic = false;
			}
			
			foreach(GameObject ScaleObject in BonesToAffect){							//Alle GameObjects im Array einzeln skalieren

				ScaleObject.transform.localScale = new Vector3(SAnim, 1f, 1f);
				
			}
		}

	}
}
