using UnityEngine;

/// <summary>
/// Looks assets up in the downloaded asset pack. No pack is held here, so every lookup answers
/// null and the callers load from Resources instead.
/// </summary>
public class LocalAssetMng
{
	public static LocalAssetMng Instance = new LocalAssetMng();

	public string GetTextAsset(string dbName)
	{
		return null;
	}

	public Sprite GetSprite(string name)
	{
		return null;
	}
}
