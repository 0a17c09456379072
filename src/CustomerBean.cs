/// <summary>
/// Display form of a customer; Address is the province and city names followed by the street
/// address.
/// </summary>
public class CustomerBean{
    public int Id;
    public string Name;
    public string Address;
    public string Tel;
    // The stored parts, which the edit form is filled with.
    public string Street;
    public int ProvinceId;
    public int CityId;
}
