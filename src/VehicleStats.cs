// A vehicle's shop figures: name, price and topspeed, accel and control from 0 to 100.
[System.Serializable]
public class VehicleStats
{
    public string name;
    public int price;
    public float topspeed;
    public float accel;
    public float control;
}
