using UnityEngine;

public class Mole : MonoBehaviour {
}
