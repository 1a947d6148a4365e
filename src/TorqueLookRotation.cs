using UnityEngine;

/// <summary>
/// Requires a Rigidbody and an assigned target.
/// </summary>
public class TorqueLookRotation : MonoBehaviour {

//Funciones Generales

   //El que queremos que objeto mire
   public Transform target;
   
   //La fuerza que podria tener para girar hacia el objetivo (0 a 1)
   public float Force = 0.1f;
   
   /// <summary>
   /// Example: 10 units away at 90 degrees with Force 0.1 gives torque 90; facing exactly toward or
   /// away gives zero.
   /// </summary>
   private void FixedUpdate(){
   
      //Encuentra la dirección entre el target y nuesto objeto
      Vector3 between = target.position - transform.position;

      //Encuentra el ángulo entre su dirección actual, y el objetivo
      //La información en "forward" representa la dirección en la que el objeto está mirando
      //Porque queremos que nuesto objeto mire en la direccion del objetivo
      float angle = Vector3.Angle(transform.forward, between);
      
      //Found the cross vector. 
      //So we know which direction to turn in, a rotation axis.
      Vector3 cross = Vector3.Cross(transform.forward, between);
      
      //Da torque al objeto, a junto con una fuerza que afectara en la rotación
      //Y el torque angular, declarado como un "Force"
		GetComponent<Rigidbody>().AddTorque(cross * angle * Force);

   }

}
