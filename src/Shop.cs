/// <summary>
/// Enumerates two shops; by declaration order their underlying values are 0 and 1.
/// </summary>
public enum Shop
{
    alrotec,
    elvolix
}
