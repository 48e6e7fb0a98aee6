/*
 * Records each of eight face parts' world position and its child's local scale in Start, then
 * offers public actions that move the parts relative to those recorded values. The actions apply
 * offsets and scales from PresetName, restore the recorded state, or jitter x and y randomly in a
 * coarse or a fine range. SetPreset, ResetMelt and both randomize methods first fetch the
 * ScaleMeltHandler from the object tagged "Root", hide WrapManager's set buttons and disable the
 * handlers. Start must run before any action, because every offset is added to the recorded start
 * positions rather than to the current ones.
 */
using UnityEngine;

public class FaceMelt : MonoBehaviour {


	/// <summary>
	/// World positions filled in by Start and used as the origin for every move, so presets and
	/// random offsets never build up across calls.
	/// </summary>
	public UnityEngine.Vector3 ForHeadNullPosition;
	public UnityEngine.Vector3 REyeStartNullPosition;
	public UnityEngine.Vector3 LEyeStartNullPosition;
	public UnityEngine.Vector3 NoseNullPosition;
	public UnityEngine.Vector3 Mouth_R_NullPosition;
	public UnityEngine.Vector3 Mouth_L_NullPosition;
	public UnityEngine.Vector3 MouthNullPosition;
	public UnityEngine.Vector3 KinnNullPosition;


	public GameObject ForHead;
	public GameObject REye;
	public GameObject LEye;
	public GameObject Nose;
	public GameObject Mouth_R_;
	public GameObject Mouth_L_;
	public GameObject Mouth;
	public GameObject Kinn;

	/// <summary>
	/// SetPreset writes scale to these objects directly, while Start and ResetMelt reach each child
	/// through the part's MyChild component, so a reset undoes a preset's scale only when these
	/// reference the same objects as the matching MyChild.Child.
	/// </summary>
	public GameObject ChildForHead;
	public GameObject ChildREye;
	public GameObject ChildLEye;
	public GameObject ChildN;
	public GameObject ChildMR; 
	public GameObject ChildML;
	public GameObject ChildM;
	public GameObject ChildK;

	/// <summary>
	/// Child local scales captured in Start and written back unchanged by ResetMelt.
	/// </summary>
	public UnityEngine.Vector3 ForHeadChildNullScale;
	public UnityEngine.Vector3 REyeChildNullScale;
	public UnityEngine.Vector3 LEyeChildNullScale;
	public UnityEngine.Vector3 NoseChildNullScale;
	public UnityEngine.Vector3 Mouth_R_ChildNullScale;
	public UnityEngine.Vector3 Mouth_L_ChildNullScale;
	public UnityEngine.Vector3 MouthChildNullScale;
	public UnityEngine.Vector3 KinnChildNullScale;

	/// <summary>
	/// Start uses the inspector value to enable the handlers, but every other public method
	/// replaces it with the component found on the "Root"-tagged object before using it.
	/// </summary>
	public ScaleMeltHandler Meltscale;

	public float[] Preset1;
	public float[] Preset2;
	public float[] Preset3;
	public float[] Preset4;
	public float[] Preset5;
	public float[] Preset6;
	public float[] Preset7;
	public float[] Preset8;
	public float[] Preset9;
    public float[] Preset10;
	/// <summary>
	/// SetPreset reads this array in groups of three: for part k (ForHead, REye, LEye, Nose,
	/// Mouth_R_, Mouth_L_, Mouth, Kinn, k = 0 to 7), indices 3k and 3k+1 are x and y offsets, and
	/// 27+3k to 29+3k are the child's x, y, z scale. For example, REye uses [3] and [4] for
	/// position and [30] to [32] for scale. Indices 3k+2 and 24 to 26 are not read. At least 51
	/// entries are needed, or an IndexOutOfRangeException stops SetPreset after earlier parts have
	/// already moved.
	/// </summary>
	public float[] PresetName;

	public bool isOnPreset;
	public QualatraFaceMelt WrapManager;

	// Use this for initialization
	void Start () {
		// Each of the eight parts needs a MyChild component with Child assigned, otherwise a
		// NullReferenceException stops Start partway and leaves later start values unrecorded.
		WrapManager.HideSetButtons ();
		Meltscale.EnableHandlers ();
		ForHeadNullPosition = ForHead.transform.position;
		REyeStartNullPosition = REye.transform.position;
		LEyeStartNullPosition = LEye.transform.position;
		NoseNullPosition = Nose.transform.position;
		Mouth_R_NullPosition = Mouth_R_.transform.position;
		Mouth_L_NullPosition = Mouth_L_.transform.position;
		MouthNullPosition = Mouth.transform.position;
		KinnNullPosition = Kinn.transform.position;

		ForHeadChildNullScale = ForHead.GetComponent<MyChild> ().Child.transform.localScale;
		REyeChildNullScale = REye.GetComponent<MyChild> ().Child.transform.localScale;
		LEyeChildNullScale = LEye.GetComponent<MyChild> ().Child.transform.localScale;
		NoseChildNullScale = Nose.GetComponent<MyChild> ().Child.transform.localScale;
		Mouth_R_ChildNullScale = Mouth_R_.GetComponent<MyChild> ().Child.transform.localScale;
		Mouth_L_ChildNullScale = Mouth_L_.GetComponent<MyChild> ().Child.transform.localScale;
		MouthChildNullScale = Mouth.GetComponent<MyChild> ().Child.transform.localScale;
		KinnChildNullScale = Kinn.GetComponent<MyChild> ().Child.transform.localScale;
	}

	public void HideHandlers () {
		// Disables only the handlers and, unlike the other actions, leaves the set buttons as they
		// are.
		Meltscale = GameObject.FindGameObjectWithTag ("Root").GetComponent<ScaleMeltHandler> ();
		Meltscale.DisableHandlers ();
	}

	public void SetPreset () {
		Meltscale = GameObject.FindGameObjectWithTag ("Root").GetComponent<ScaleMeltHandler> ();
		WrapManager.HideSetButtons ();
		Meltscale.DisableHandlers ();

		// Offsets are added to the recorded start position, not to the current one, so applying
		// the same preset twice gives the same result, and z always stays at its start value. For
		// example, a start of (1, 2, 0) with PresetName[0] = 0.1 and PresetName[1] = -0.2 gives
		// (1.1, 1.8, 0).
		ForHead.transform.position = new Vector3 (ForHeadNullPosition.x + PresetName[0], ForHeadNullPosition.y + PresetName[1], ForHeadNullPosition.z);
		REye.transform.position = new Vector3 (REyeStartNullPosition.x + PresetName[3], REyeStartNullPosition.y + PresetName[4], REyeStartNullPosition.z);
		LEye.transform.position = new Vector3 (LEyeStartNullPosition.x + PresetName[6], LEyeStartNullPosition.y + PresetName[7], LEyeStartNullPosition.z);
		Nose.transform.position = new Vector3 (NoseNullPosition.x + PresetName[9], NoseNullPosition.y + PresetName[10], NoseNullPosition.z); 
		Mouth_R_.transform.position = new Vector3 (Mouth_R_NullPosition.x + PresetName[12], Mouth_R_NullPosition.y + PresetName[13], Mouth_R_NullPosition.z); 
		Mouth_L_.transform.position = new Vector3 (Mouth_L_NullPosition.x + PresetName[15], Mouth_L_NullPosition.y + PresetName[16], Mouth_L_NullPosition.z); 
		Mouth.transform.position = new Vector3 (MouthNullPosition.x + PresetName[18], MouthNullPosition.y + PresetName[19], MouthNullPosition.z); 
		Kinn.transform.position = new Vector3 (KinnNullPosition.x + PresetName[21], KinnNullPosition.y + PresetName[22], KinnNullPosition.z);

		// Scales are absolute values, not factors of the recorded scale, so a preset entry of 1
		// means a local scale of exactly 1 regardless of the start scale.
		ChildForHead.transform.localScale = new Vector3 (PresetName[27], PresetName[28], PresetName[29]); 
		ChildREye.transform.localScale = new Vector3 (PresetName[30], PresetName[31], PresetName[32]); 
		ChildLEye.transform.localScale = new Vector3 (PresetName[33], PresetName[34], PresetName[35]); 
		ChildN.transform.localScale = new Vector3 (PresetName[36], PresetName[37], PresetName[38]); 
		ChildMR.transform.localScale = new Vector3 (PresetName[39], PresetName[40], PresetName[41]); 
		ChildML.transform.localScale = new Vector3 (PresetName[42], PresetName[43], PresetName[44]); 
		ChildM.transform.localScale = new Vector3 (PresetName[45], PresetName[46], PresetName[47]); 
		ChildK.transform.localScale = new Vector3 (PresetName[48], PresetName[49], PresetName[50]);

	}

	public void ResetMelt () {
		Meltscale = GameObject.FindGameObjectWithTag ("Root").GetComponent<ScaleMeltHandler> ();
		WrapManager.HideSetButtons ();
		Meltscale.DisableHandlers ();

		// Restores the exact positions recorded in Start. Any earlier preset, drag or random offset
		// is discarded.
		ForHead.transform.position = new Vector3 (ForHeadNullPosition.x, ForHeadNullPosition.y, ForHeadNullPosition.z); 
		REye.transform.position = new Vector3 (REyeStartNullPosition.x, REyeStartNullPosition.y, REyeStartNullPosition.z); 
		LEye.transform.position = new Vector3 (LEyeStartNullPosition.x, LEyeStartNullPosition.y, LEyeStartNullPosition.z); 
		Nose.transform.position = new Vector3 (NoseNullPosition.x, NoseNullPosition.y, NoseNullPosition.z); 
		Mouth_R_.transform.position = new Vector3 (Mouth_R_NullPosition.x, Mouth_R_NullPosition.y, Mouth_R_NullPosition.z); 
		Mouth_L_.transform.position = new Vector3 (Mouth_L_NullPosition.x, Mouth_L_NullPosition.y, Mouth_L_NullPosition.z); 
		Mouth.transform.position = new Vector3 (MouthNullPosition.x, MouthNullPosition.y, MouthNullPosition.z); 
		Kinn.transform.position = new Vector3 (KinnNullPosition.x, KinnNullPosition.y, KinnNullPosition.z);

		// Scales are restored through MyChild.Child, which brings back what Start captured even
		// after a preset or a drag changed them.
		ForHead.gameObject.GetComponent<MyChild> ().Child.transform.localScale = ForHeadChildNullScale;
		REye.gameObject.GetComponent<MyChild> ().Child.transform.localScale = REyeChildNullScale;
		LEye.gameObject.GetComponent<MyChild> ().Child.transform.localScale = LEyeChildNullScale;
		Nose.gameObject.GetComponent<MyChild> ().Child.transform.localScale = NoseChildNullScale;
		Mouth_R_.gameObject.GetComponent<MyChild> ().Child.transform.localScale = Mouth_R_ChildNullScale;
		Mouth_L_.gameObject.GetComponent<MyChild> ().Child.transform.localScale = Mouth_L_ChildNullScale;
		Mouth.gameObject.GetComponent<MyChild> ().Child.transform.localScale = MouthChildNullScale;
		Kinn.gameObject.GetComponent<MyChild> ().Child.transform.localScale = KinnChildNullScale;

	}

	public void RandomizeMelt () {
		Meltscale = GameObject.FindGameObjectWithTag ("Root").GetComponent<ScaleMeltHandler> ();
		WrapManager.HideSetButtons ();
		Meltscale.DisableHandlers ();

		// Each x and y gets its own draw from Random.Range, which for floats is inclusive of both
		// ends, in [-0.2, 0.2] around the start position. For example, a nose start x of 0.5 lands
		// between 0.3 and 0.7. Repeated calls therefore stay within that band, z is untouched, and
		// child scales keep whatever a preset or reset last set.
		ForHead.transform.position = new Vector3 (ForHeadNullPosition.x + Random.Range (-0.2f, 0.2f), ForHeadNullPosition.y + Random.Range (-0.2f, 0.2f), ForHeadNullPosition.z); 
		REye.transform.position = new Vector3 (REyeStartNullPosition.x + Random.Range (-0.2f, 0.2f), REyeStartNullPosition.y + Random.Range (-0.2f, 0.2f), REyeStartNullPosition.z); 
		LEye.transform.position = new Vector3 (LEyeStartNullPosition.x + Random.Range (-0.2f, 0.2f), LEyeStartNullPosition.y + Random.Range (-0.2f, 0.2f), LEyeStartNullPosition.z); 
		Nose.transform.position = new Vector3 (NoseNullPosition.x + Random.Range (-0.2f, 0.2f), NoseNullPosition.y + Random.Range (-0.2f, 0.2f), NoseNullPosition.z); 
		Mouth_R_.transform.position = new Vector3 (Mouth_R_NullPosition.x + Random.Range (-0.2f, 0.2f), Mouth_R_NullPosition.y + Random.Range (-0.2f, 0.2f), Mouth_R_NullPosition.z); 
		Mouth_L_.transform.position = new Vector3 (Mouth_L_NullPosition.x + Random.Range (-0.2f, 0.2f), Mouth_L_NullPosition.y + Random.Range (-0.2f, 0.2f), Mouth_L_NullPosition.z); 
		Mouth.transform.position = new Vector3 (MouthNullPosition.x + Random.Range (-0.2f, 0.2f), MouthNullPosition.y + Random.Range (-0.2f, 0.2f), MouthNullPosition.z); 
		Kinn.transform.position = new Vector3 (KinnNullPosition.x + Random.Range (-0.2f, 0.2f), KinnNullPosition.y + Random.Range (-0.2f, 0.2f), KinnNullPosition.z);

	}

	public void RandomizeMeltFine () {
		Meltscale = GameObject.FindGameObjectWithTag ("Root").GetComponent<ScaleMeltHandler> ();
		WrapManager.HideSetButtons ();
		Meltscale.DisableHandlers ();

		// Same as RandomizeMelt but within [-0.05, 0.05], so a start x of 0.5 lands between 0.45
		// and 0.55. Scales are likewise left as they are.
		ForHead.transform.position = new Vector3 (ForHeadNullPosition.x + Random.Range (-0.05f, 0.05f), ForHeadNullPosition.y + Random.Range (-0.05f, 0.05f), ForHeadNullPosition.z); 
		REye.transform.position = new Vector3 (REyeStartNullPosition.x + Random.Range (-0.05f, 0.05f), REyeStartNullPosition.y + Random.Range (-0.05f, 0.05f), REyeStartNullPosition.z); 
		LEye.transform.position = new Vector3 (LEyeStartNullPosition.x + Random.Range (-0.05f, 0.05f), LEyeStartNullPosition.y + Random.Range (-0.05f, 0.05f), LEyeStartNullPosition.z); 
		Nose.transform.position = new Vector3 (NoseNullPosition.x + Random.Range (-0.05f, 0.05f), NoseNullPosition.y + Random.Range (-0.05f, 0.05f), NoseNullPosition.z); 
		Mouth_R_.transform.position = new Vector3 (Mouth_R_NullPosition.x + Random.Range (-0.05f, 0.05f), Mouth_R_NullPosition.y + Random.Range (-0.05f, 0.05f), Mouth_R_NullPosition.z); 
		Mouth_L_.transform.position = new Vector3 (Mouth_L_NullPosition.x + Random.Range (-0.05f, 0.05f), Mouth_L_NullPosition.y + Random.Range (-0.05f, 0.05f), Mouth_L_NullPosition.z); 
		Mouth.transform.position = new Vector3 (MouthNullPosition.x + Random.Range (-0.05f, 0.05f), MouthNullPosition.y + Random.Range (-0.05f, 0.05f), MouthNullPosition.z); 
		Kinn.transform.position = new Vector3 (KinnNullPosition.x + Random.Range (-0.05f, 0.05f), KinnNullPosition.y + Random.Range (-0.05f, 0.05f), KinnNullPosition.z);

	}
}
