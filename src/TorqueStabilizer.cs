using UnityEngine;

/// <summary>
/// Requires a Rigidbody.
/// </summary>
public class TorqueStabilizer : MonoBehaviour {

//public variables
   //How "strong" the stabalisation is
   public float stability = 0.3f; 
   //Acceleration of the torque. (How fast it repositions)
   public float speed = 2.0f;
   
   /// <summary>
   /// Rotates up by the spin in degrees times stability/speed, then torques it toward world up;
   /// none once upright and still.
   /// </summary>
   private void FixedUpdate(){
   
      //Gets the angular velocity of the object
      Vector3 angularV = GetComponent<Rigidbody>().angularVelocity;
      //Converts the angularV into a degree and multiplies it by stability and speed. Applies to an axis
      Vector3 axis = Quaternion.AngleAxis(angularV.magnitude * 57.29578f * stability/speed, angularV) * transform.up; 
      //Calculate the cross product of a given vector to the axi
      Vector3 cross = Vector3.Cross(axis, Vector3.up);
      //Finally we can apply the torque.
		GetComponent<Rigidbody>().AddTorque(cross * speed);

   }


}
