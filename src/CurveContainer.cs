/*
 * Wraps an AnimationCurve in a component so it can live on a GameObject; CurveToGameObject creates
 * a named object carrying the curve.
 */
using UnityEngine;

[AddComponentMenu("GameDev/CurveContainer Helper")]
public class CurveContainer : MonoBehaviour {

	
	public AnimationCurve curve;
	
	
	public static GameObject CurveToGameObject(AnimationCurve crv, string name){
		GameObject obj = new GameObject(name);
		CurveContainer curveObj = (CurveContainer)obj.AddComponent(typeof(CurveContainer));
		curveObj.curve = crv;
		return obj;
	}

}
