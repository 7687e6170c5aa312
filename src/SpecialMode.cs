/// <summary>
/// The round's mode, as the server sends it in nMode.
/// </summary>
public static class SpecialMode
{
	public const int Normal = 0;
	public const int Dasanyuan = 1;
	public const int Dasixi = 2;
	public const int Light = 3;
	public const int Gun = 4;
	public const int DoubleGun = 5;
	public const int AddDasanyuan = 6;
	public const int AddDasixi = 7;
}
