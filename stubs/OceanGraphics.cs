// Stand-in for the ocean asset's renderer OceanGraphics (not its code): the level starts it once its surface is placed; nothing is drawn here.
using UnityEngine;

public class OceanGraphics : MonoBehaviour
{
	public void Initialize()
	{
	}
}
