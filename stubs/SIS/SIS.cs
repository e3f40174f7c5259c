// Stand-in for the shop plug-in (SIS): no store and no real-money purchase. It keeps each currency's
// funds in PlayerPrefs and sells virtual products whose price in coins is the number in their id.
using System.Linq;
using UnityEngine;

namespace SIS
{
	public class IAPObject
	{
		public string id;
		public int price;
	}

	public static class IAPManager
	{
		public static IAPObject GetIAPObject(string id)
		{
			return new IAPObject {id = id, price = int.Parse(new string(id.Where(char.IsDigit).ToArray()))};
		}
	}

	public static class DBManager
	{
		private const string Currency = "coins";

		public static int GetFunds(string currency)
		{
			return PlayerPrefs.GetInt("funds_" + currency, 0);
		}

		public static void SetFunds(string currency, int value)
		{
			PlayerPrefs.SetInt("funds_" + currency, value);
		}

		public static void IncreaseFunds(string currency, int value)
		{
			SetFunds(currency, GetFunds(currency) + value);
		}

		// Takes the product's price only when the funds cover it.
		public static bool VerifyVirtualPurchase(IAPObject product)
		{
			if (GetFunds(Currency) < product.price) {return false;}
			IncreaseFunds(Currency, -product.price);
			return true;
		}
	}
}
