/*
 * Holds scene-wide vehicle references and display-name strings, picks a random traffic driver, and
 * turns vehicle audio on or off. VehicleInfo only tags a vehicle object with a list name.
 * SetVehicleSounds works on the player vehicle and the non-traffic vehicles only, not on the
 * police or racer vehicles.
 */
using UnityEngine;

public class VehicleInfo : MonoBehaviour
{
   /// <summary>
   /// Declaring a field called name hides the inherited object name, so code that reads it through
   /// a VehicleInfo reference gets this string, not the GameObject's name.
   /// </summary>
   public string      name;     // THIS IS NAME IN MY TRAFFIC VEHICLES LIST, NOT NECESSARILY ACCURATE TO WHAT I THINK IS THE EXACT VEHICLE NAME
}

public class VehiclesGlobalScript : MonoBehaviour
{
   /// <summary>
   /// Static, so one value is shared by every instance and can be read without a reference to this
   /// component.
   /// </summary>
   public static EnterTrafficCar inTriggerPlayer_VehicleScript;

   [Header("Strings")] 
   public static string car_MiniRed                            = "MiniCar Red";
   public static string car_MiniBlue                           = "MiniCar Blue";
   public static string car_ShiningRed                         = "Shinning Khatara Red";
   public static string car_ShiningYellow                      = "Shinning Khatara Yellow";
   public static string car_SpecterGreen                       = "Specter Green";
   public static string car_SpecterBlue                        = "Specter Blue";
                                                               
   [Header("GameObjects")]                                     
   public GameObject playerVehicle;                            
   public GameObject[] nonTraffic_Vehicles;                    
   public GameObject policeVehicle;                            
   public GameObject[] racerVehicles;                          
   public GameObject trafficSpawner;                           
   public GameObject[] trafficDrivers;
                                                                                              
   [Header("Scripts")]           
   public EVP.VehicleCameraController m_VehicleCameraController;
   public EnterTrafficCar inCar_VehicleScript;

   [Header("Waypoints")]
   public Transform[] policeRespawnPoints;
   // Final Spawn Pos
   Transform final_PoliceRespawnPoint;

   [Header("Integers")]
   public int distancePoliceRespawn;

   //*******************************************************************************************************
   void Start () 
   {
      
   }
   
   public void RespawnPlayerVehicle()
   {
   }   

   public GameObject GetRandomDriver()
   {
      // The integer Random.Range excludes its upper bound, so with 3 drivers the index is 0, 1 or
      // 2. The array must not be empty.
      return trafficDrivers[ Random.Range(0,trafficDrivers.Length) ];
   }
      
   // DISABLE OTHER PRACTICAL PERKS *********************************************************************
   // Enable/Disable Sounds
   public void SetVehicleSounds(bool soundsOn)
   {
      // A missing or destroyed player vehicle is skipped, but if one is present it must carry a
      // VehicleAudio component.
      if(playerVehicle)
         playerVehicle.GetComponent<EVP.VehicleAudio>().enabled = soundsOn;
      
      if(nonTraffic_Vehicles.Length>0)
         for(int i=0; i<nonTraffic_Vehicles.Length; i++)
            nonTraffic_Vehicles[i].GetComponent<EVP.VehicleAudio>().enabled = soundsOn;
   }

}
