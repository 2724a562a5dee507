using UnityEngine;

// FishCatcher. the catching part of an equipment
public class FishCatcher : MonoBehaviour {
	public int capacity;
	public float filled;
	public Transform posContainer;

	public void Reset(){ filled = 0; }
}
