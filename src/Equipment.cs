using UnityEngine;

// Equipment. 
// This class handles the fish catching capabilities as well as the animation.
//
// added the animation !
//

public class Equipment : MonoBehaviour
{
	public EquipmentType type;
	
	public Transform connectedBoat = null;
		// interface
	public FishCatcher catcher = null;
	public FishCatcher[] catchers = null;
		// animation
	public Animation hasAnimation = null;
	
	// method to call Start manually
	public virtual void doStart() {}
	
	/// <summary>
	/// Lines add up all their catchers and need catchers set; every other type reads the single
	/// catcher.
	/// </summary>
	public int getCapacity()
	{
		if (type == EquipmentType.groundLine || type == EquipmentType.surfaceLine)
		{
			// get from all I guess
			int capacity = 0;
			for(int i = 0; i < catchers.Length; i++)
				capacity += catchers[i].capacity;
			return capacity;
		}
		else
		return catcher.capacity;
	}
	
	public float getFilled()
	{
		if (type == EquipmentType.groundLine || type == EquipmentType.surfaceLine)
		{
			// get from all I guess
			float filled = 0;
			for(int i = 0; i < catchers.Length; i++)
				filled += catchers[i].filled;
			// Truncated to a whole number despite the float return type.
			return (int)filled;
		}
		else
		return (int)catcher.filled;
	}
	
	public void clearFishes()
	{
		// Only trap lifters and nets are cleared; other types keep their catch.
		if (type == EquipmentType.trapLifter)
		{	
			// Reset the fish count of the 
			catcher.filled = 0;
			
			// When the catch is empty destory the container model.
			if (catcher.posContainer != null)
				Destroy(catcher.posContainer.gameObject);
		}
		else if (type == EquipmentType.smallNet || type == EquipmentType.mediumNet || type == EquipmentType.largeNet)
		{
			if (catcher != null)
				catcher.Reset();
		}
	}
	
	public void StartAnimation(bool useLong)
	{
		// Try to Start the "Net Down" animation if possible.
		if (hasAnimation != null)
		{
			if (useLong)
			{
				// Frame: Down
				hasAnimation["NetDown_long"].speed = 0.0f;
				hasAnimation["NetDown_long"].normalizedTime = 0.0f;
				hasAnimation["NetDown_long"].wrapMode = WrapMode.ClampForever;
				hasAnimation["NetDown_long"].layer = 1;
				hasAnimation.Play("NetDown_long");
			}
			else
			{
				// Frame: Down
				hasAnimation["NetDown"].speed = 0.0f;
				hasAnimation["NetDown"].normalizedTime = 0.0f;
				hasAnimation["NetDown"].wrapMode = WrapMode.ClampForever;
				hasAnimation["NetDown"].layer = 1;
				hasAnimation.Play("NetDown");
			}
		}
	}
}
