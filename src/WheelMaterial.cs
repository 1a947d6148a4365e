/// <summary>
/// Wheel material.
/// Watch the ground and apply a new value or configuration for the wheel attributes
/// depending of the detected material or object.
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using RacingGameKit.RGKCar;

/// <summary>
/// Casts down from the wheel and, when the tagged surface changes, swaps grip, suspension and
/// skidmark object.
/// </summary>
public class WheelMaterial : MonoBehaviour 
{
	[Header("Wheel Material Configuration")]
	public WheelMaterialConfiguration road;		// It contains all the data needed for the default material
	public WheelMaterialConfiguration grass;	// Contains the info for the grass
	public WheelMaterialConfiguration snow;		// Contains the info for the snow
	public WheelMaterialConfiguration sand;		// Contains the info for the sand
	public WheelMaterialConfiguration glass;	// Contains the info for the glass

	private int usedAttribute;							// Used attribute internally
	private List<GameObject> cacheObjects;				// All skidmark's objects are stored in this list
	private float frontGrip;							// Internal caches to make the logic easier
	private float frontSideGrip;
	private float rearGrip;
	private float rearSideGrip;
	private float suspensionHeight;
	private float suspensionStiffness;
	private float suspensionReleaseCoef;
	private float wheelInertia;
	private float frictionTorque;
	private RaycastHit hit;								// Used to check the different collisions and materials
	public LayerMask mask;								// Concrete layermask, to prevent unwanted results
	private bool canWork;								// Flag to know if the class has setup itself

	[Header("References")]
	public RGKCar_Wheel[] frontWheels;					// We need to get the front wheels of the car
	public RGKCar_Wheel[] rearWheels;					// And also his rear wheels
	public RGKCar_Setup setup;							// In order to change the values of the racing game kit class to get or loose grip

	private CarPerfomance carPerfomance;
	private CarController controller;
	private WheelMaterialConfiguration current;
	private RGKCar_Skidmarks skidmarks;
	
	void Start () 
	{
		usedAttribute = -1;
		canWork = false;
		// The order here must match the SetAttributes indices: 0 road, 1 grass, 2 snow, 3 sand, 4
		// glass.
		cacheObjects = new List<GameObject>();

		// Store every object of the skidmark component
		// Until I can find a better method, this is the unique way to achieve the same result
		// In other Racing Game Kit I'm using an int, but the results got in this game VS the other one
		// are different
		cacheObjects.Add(GameObject.Find(road.objectName));
		cacheObjects.Add(GameObject.Find(grass.objectName));
		cacheObjects.Add(GameObject.Find(snow.objectName));
		cacheObjects.Add(GameObject.Find(sand.objectName));
		cacheObjects.Add(GameObject.Find(glass.objectName));

		// Get the classes to make possible the internal changements for this class
		// 1) Perfomance class to increase the speed/grip on the road
		// 2) Setup class to change the wheel grip in this scripts' method
		// 3) Controller to prevent unnecessary tests in the update loop
		// 4) Skidmarks class to make the object parenting work. This is a workaround
		//    of a bug in RaceGameKit.
		carPerfomance = transform.root.GetComponent<CarPerfomance>();
		setup = transform.root.GetComponent<RGKCar_Setup>();
		controller = transform.root.GetComponent<CarController>();
		// Uses the road skidmark object's first child as the skid effect for every surface.
		skidmarks = cacheObjects[0].transform.GetChild(0).GetComponent<RGKCar_Skidmarks>();
		// Invoke is by name; until it runs, canWork stays false and Update skips raycasts.
		base.Invoke("GetValues", 0.3f);
		// We cannot store the data of the setup in this moment, because this script can be setuped before the "setup"
		// game object sets up itself, so it's possible that we are going to get "empty" messages
		// Insteand we use a invokation to make safer the logitc process
	}

	/// <summary>
	/// Gets the values from the "setup" game object.
	/// </summary>
	private void GetValues()
	{
		frontGrip = setup.WheelData.FrontWheelGrip;
		frontSideGrip = setup.WheelData.FrontWheelSideGrip;
		rearGrip = setup.WheelData.RearWheelGrip;
		rearSideGrip = setup.WheelData.RearWheelSideGrip;
		suspensionHeight = setup.WheelData.SuspensionHeight;
		suspensionStiffness = setup.WheelData.SuspensionStiffness;
		suspensionReleaseCoef = setup.WheelData.SuspensionReleaseCoef;
		wheelInertia = setup.WheelData.WheelInteria;
		frictionTorque = setup.WheelData.FrictionTorque;
		canWork = true;
	}

	/// <summary>
	/// Checking the material or object collided with the wheel.
	/// If we detect a new collision with a diferent material, we get the wheel attributes.
	/// </summary>
	void Update () 
	{
		// We setup the raycast
		if(canWork && Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, 10f, mask))
		{
			// Surfaces with other tags leave the current attributes unchanged.
			switch(hit.transform.gameObject.tag)
			{
				case "Material_Road":
					SetAttributes(0);
				break;
				
				case "Material_Grass":
					SetAttributes(1);
				break;
				
				case "Material_Snow":
					SetAttributes(2);
				break;
				
				case "Material_Sand":
					SetAttributes(3);
				break;

				case "Material_Glass":
					SetAttributes(4);
				break;
			}
		}
	}

	/// <summary>
	/// Sets the attributes.
	/// </summary>
	/// <param name="value">Value.</param>
	private void SetAttributes(int value)
	{
		// Applying only on a change avoids rewriting the setup every frame.
		if(usedAttribute != value)
		{
			Debug.Log("Set attribute to: " + value);
			usedAttribute = value;
			
			switch(usedAttribute)
			{
				case 0:
					// Road restores the values cached from the setup, not the road configuration
					// entry.
					setup.WheelData.FrontWheelGrip = frontGrip;
					setup.WheelData.FrontWheelSideGrip = frontSideGrip;
					setup.WheelData.RearWheelGrip = rearGrip;
					setup.WheelData.RearWheelSideGrip = rearSideGrip;
					setup.WheelData.SuspensionHeight = suspensionHeight;
					setup.WheelData.SuspensionStiffness = suspensionStiffness;
					setup.WheelData.SuspensionReleaseCoef = suspensionReleaseCoef;
					setup.WheelData.WheelInteria = wheelInertia;
					setup.WheelData.FrictionTorque = frictionTorque;
				break;
				case 1:
					setup.WheelData.FrontWheelGrip = grass.frontAttributes.wheelGrip;
					setup.WheelData.FrontWheelSideGrip = grass.frontAttributes.sideGrip;
					setup.WheelData.RearWheelGrip = grass.rearAttributes.wheelGrip;
					setup.WheelData.RearWheelSideGrip = grass.rearAttributes.sideGrip;
					// The configuration stores height in hundredths; 30 becomes 0.3.
					setup.WheelData.SuspensionHeight = grass.suspensionHeight / 100;
					setup.WheelData.SuspensionStiffness = grass.suspensionStiffness;
					setup.WheelData.SuspensionReleaseCoef = grass.suspensionReleaseCoef;
					setup.WheelData.WheelInteria = grass.wheelInertia;
					setup.WheelData.FrictionTorque = grass.frictionTorque;
				break;
				case 2:
					setup.WheelData.FrontWheelGrip = snow.frontAttributes.wheelGrip;
					setup.WheelData.FrontWheelSideGrip = snow.frontAttributes.sideGrip;
					setup.WheelData.RearWheelGrip = snow.rearAttributes.wheelGrip;
					setup.WheelData.RearWheelSideGrip = snow.rearAttributes.sideGrip;
					setup.WheelData.SuspensionHeight = snow.suspensionHeight / 100;
					setup.WheelData.SuspensionStiffness = snow.suspensionStiffness;
					setup.WheelData.SuspensionReleaseCoef = snow.suspensionReleaseCoef;
					setup.WheelData.WheelInteria = snow.wheelInertia;
					setup.WheelData.FrictionTorque = snow.frictionTorque;
				break;
				case 3:
					setup.WheelData.FrontWheelGrip = sand.frontAttributes.wheelGrip;
					setup.WheelData.FrontWheelSideGrip = sand.frontAttributes.sideGrip;
					setup.WheelData.RearWheelGrip = sand.rearAttributes.wheelGrip;
					setup.WheelData.RearWheelSideGrip = sand.rearAttributes.sideGrip;
					setup.WheelData.SuspensionHeight = sand.suspensionHeight / 100;
					setup.WheelData.SuspensionStiffness = sand.suspensionStiffness;
					setup.WheelData.SuspensionReleaseCoef = sand.suspensionReleaseCoef;
					setup.WheelData.WheelInteria = sand.wheelInertia;
					setup.WheelData.FrictionTorque = sand.frictionTorque;
				break;
				case 4:
					setup.WheelData.FrontWheelGrip = glass.frontAttributes.wheelGrip;
					setup.WheelData.FrontWheelSideGrip = glass.frontAttributes.sideGrip;
					setup.WheelData.RearWheelGrip = glass.rearAttributes.wheelGrip;
					setup.WheelData.RearWheelSideGrip = glass.rearAttributes.sideGrip;
					setup.WheelData.SuspensionHeight = glass.suspensionHeight / 100;
					setup.WheelData.SuspensionStiffness = glass.suspensionStiffness;
					setup.WheelData.SuspensionReleaseCoef = glass.suspensionReleaseCoef;
					setup.WheelData.WheelInteria = glass.wheelInertia;
					setup.WheelData.FrictionTorque = glass.frictionTorque;
				break;
			}

			// I can't use a foreach loop here, due the temporal workaround in the skidmarks class
			// One-off-basis, and change the values
			for(int i=0; i < frontWheels.Length; i++)
			{
				// Every wheel gets the surface's skidmark object and the shared skid effect.
				frontWheels[i].SkidmarkObject = cacheObjects[usedAttribute];
				frontWheels[i].m_skidNotEarthFX = skidmarks;
			}

			// One-off-basis, and change the values
			for(int i=0; i < rearWheels.Length; i++)
			{
				rearWheels[i].SkidmarkObject = cacheObjects[usedAttribute];
				rearWheels[i].m_skidNotEarthFX = skidmarks;
			}
		}
	}
}

/// <summary>
/// Wheel material configuration.
/// This is a class for encapsulate all the data needed to modify
/// the wheel attributes depending of the detected material.
/// </summary>
[System.Serializable]
public class WheelMaterialConfiguration
{
	[SerializeField]
	private WheelAttributes _frontAttributes;
	[SerializeField]
	private WheelAttributes _rearAttributes;
	[SerializeField]
	private float _suspensionHeight;
	[SerializeField]
	private float _suspensionStiffness;
	[SerializeField]
	private float _suspensionReleaseCoef;
	[SerializeField]
	private float _wheelInertia;
	[SerializeField]
	private float _frictionTorque;
	[SerializeField]
	private string _objectName;

	public WheelAttributes frontAttributes	{	get { return _frontAttributes; } }
	public WheelAttributes rearAttributes	{	get { return _rearAttributes; } }
	public string objectName				{	get { return _objectName; } }
	public float suspensionHeight			{	get { return _suspensionHeight; } }
	public float suspensionStiffness		{	get { return _suspensionStiffness; } }
	public float suspensionReleaseCoef		{	get { return _suspensionReleaseCoef; } }
	public float wheelInertia				{	get { return _wheelInertia; } }
	public float frictionTorque				{	get { return _frictionTorque; } }
}

/// <summary>
/// Wheel attributes.
/// This is a class that encapsulates the wheel RaceGameKit data
/// This way is how the car handles the road with the way it
/// has been declared in RaceGameKit Pro or Standard.
/// </summary>
[System.Serializable]
public class WheelAttributes
{
	[SerializeField]
	private float _wheelGrip;
	[SerializeField]
	private float _sideGrip;

	/// <summary>
	/// Gets the wheel grip.
	/// This data will handle the front and rear wheel force.
	/// </summary>
	public float wheelGrip	{	get { return _wheelGrip; } }
	
	/// <summary>
	/// Gets the side grip.
	/// This data will handle the frontside and rearside wheel force.
	/// </summary>
	public float sideGrip	{	get { return _sideGrip; } }
}
