/*
 * Records a 2D pose snapshot for thirteen body parts: a world position and z-axis rotation for
 * each, plus the change since the previous sample. Every nested class repeats the same four fields
 * and the same Set method, and BodyInfo holds one instance of each. To sample a part, the caller
 * calls Set on it with that part's Transform. Set works out the deltas against the stored values
 * before it overwrites them, so the deltas describe movement since the last Set call on that same
 * instance. Each class is marked Serializable so Unity can store and show its values.
 */
using UnityEngine;

using System;

[Serializable]
public class BodyInfo {
	
	[Serializable]
	public class Ass{
		
		/// <summary>
		/// World position from the most recent Set call; before the first call it holds its default
		/// or serialized value.
		/// </summary>
		public Vector3 position;
		/// <summary>
		/// Only the z Euler angle is kept, read from Transform.eulerAngles, so it lies in the 0 to
		/// 360 range.
		/// </summary>
		public float rotation;
		
		/// <summary>
		/// Change since the previous Set. On the first call the stored pose is still its starting
		/// value (zero unless serialized), so the delta equals the whole current pose.
		/// </summary>
		public Vector3 deltaPosition;
		/// <summary>
		/// Plain subtraction of Euler angles: a turn from 359 to 1 degrees gives 1 - 359 = -358,
		/// not +2.
		/// </summary>
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			// The deltas must be computed before position and rotation are overwritten below;
			// swapping the two pairs of lines would make every delta zero.
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	/// <summary>
	/// Same snapshot-and-delta scheme as Ass; every part class is separate but behaves identically.
	/// </summary>
	[Serializable]
	public class Spine{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){

			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class Head{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class ShoulderL{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class ShoulderR{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class ForearmL{
		
		public Vector3 position;
		public float rotation;
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class ForearmR{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class ThighL{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class ThighR{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class LegL{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class LegR{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class FootL{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	[Serializable]
	public class FootR{
		
		public Vector3 position;
		public float rotation;
		
		public Vector3 deltaPosition;
		public float deltaRotation;
		
		public virtual void Set(Transform limb){
			
			deltaPosition = limb.position - position;
			deltaRotation = limb.eulerAngles.z - rotation;
			
			position = limb.position;
			rotation = limb.eulerAngles.z;
		}
	}
	
	/// <summary>
	/// One field per part; Set has to be called on each one separately, because nothing here
	/// samples all parts at once.
	/// </summary>
	public Ass ass;
	public Spine spine;
	public Head head;
	public ShoulderL shoulderL;
	public ShoulderR shoulderR;
	public ForearmL forearmL;
	public ForearmR forearmR;
	public ThighL thighL;
	public ThighR thighR;
	public LegL legL;
	public LegR legR;
	public FootL footL;
	public FootR footR;
}
