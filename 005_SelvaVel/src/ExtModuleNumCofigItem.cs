/// <summary>
/// Holds one parsed row of the environment-unit module configuration: the device id, the names and
/// module count for each of cavities A, B and C, and the device's own names, all defaulting to zero
/// or empty.
/// </summary>
public class ExtModuleNumCofigItem
{
    public byte deviceID = 0; //环境单元ID

    //个人区腔体A说明
    public string ExtA_NameZhCN = "";
    public string ExtA_NameEnUS = "";
    public byte extModuleA = 0;

    //个人区腔体B说明
    public string ExtB_NameZhCN = "";
    public string ExtB_NameEnUS = "";
    public byte extModuleB = 0;

    //个人区腔体C说明
    public string ExtC_NameZhCN = "";
    public string ExtC_NameEnUS = "";
    public byte extModuleC = 0;

    //环境单元说明
    public string DeviceCommonName = "";
    public string DeviceNameZhCN = "";
    public string DeviceNameEnUS = "";
}
