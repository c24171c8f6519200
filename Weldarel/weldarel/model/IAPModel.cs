namespace weldarel.model {
/// <summary>
/// In-app purchase entry; price is kept as display text.
/// </summary>
public class IAPModel {
	
	public string keyBuy;
	public string title;
	public string price;		
}
}
