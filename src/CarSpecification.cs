/// <summary>
/// The showroom's texts for one ride.
/// </summary>
[System.Serializable]
public class CarSpecification
{
    public string name;
    public string power;
    public string speed;
    public string weight;
}
