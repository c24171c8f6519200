namespace weldarel.model {
/// <summary>
/// SMS top-up entry: the text syntax to send to number.
/// </summary>
public class SmsChargeModel {
	public int price;
	public string desc;
	public string syntax;
	public string number;
}
}
