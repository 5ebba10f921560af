// Stand-in for the third-party car controller that drives the car on the ground, which is not
// part of this project: only the two switches that DriveMe turns off for flight and back on.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool isDrive = true;
	public bool isSteerControl = true;
}
