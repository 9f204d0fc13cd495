// Stand-in for the in-app payment service: records each request and answers at once, unpaid unless a test
// has set answerPaid. Nothing is charged or sent.
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>The payment service the game asks to charge for an item.</summary>
public static class PaymentService
{
	/// <summary>The answer given to every request: false (unpaid) unless a test sets it.</summary>
	public static bool answerPaid = false;

	/// <summary>Every request, in order, as "productCode:price" (price in invariant culture).</summary>
	public static List<string> requests = new List<string>();

	/// <summary>Asks to charge price for productCode; answer(paid) is called before this returns.</summary>
	public static void Pay(string productCode, float price, Action<bool> answer)
	{
		requests.Add(productCode + ":" + price.ToString(CultureInfo.InvariantCulture));
		answer(answerPaid);
	}
}
