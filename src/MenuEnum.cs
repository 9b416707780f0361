/// <summary>
/// Six named values, one for each menu, Main through BuyMoney.
/// </summary>
public enum MenuEnum
{
	Main,
	Home,
	Mall,
	Photoshoot,
	DailyBonus,
	BuyMoney
}
