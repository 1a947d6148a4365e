using UnityEngine;

public class JFlipBack : MonoBehaviour {

public JFlipBack(){}

//Funciones Generales
 
private void Start(){}

//Comprueba si la tecla "R" presionado
//Si es asi, se le da una rotacion a 0 grados
//Establecemos la posicion actual del objeto por arriba de 1
private void Update(){

    if(Input.GetKeyDown("r")){

        GetComponent<Rigidbody>().velocity = new Vector3(0.0f,0.0f,0.0f);
        Vector3 ve;
        ve = transform.localRotation.eulerAngles;
        ve.x = 0.0f;
        // Keeps the heading, shifted up to 5 degrees by the Horizontal axis and wrapped into
        // 0-360.
        ve.y = Mathf.Repeat(ve.y + Input.GetAxis("Horizontal") * 5.0f, 360);
        ve.z = 0.0f;
        transform.localRotation = Quaternion.Euler(ve);

        // Adds one unit to local y.
        transform.localPosition = transform.localPosition + Vector3.up;

    }

}

}
