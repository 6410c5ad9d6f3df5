namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Which orders a division's alerts tell of, stored as one character; each value is that
	/// character's code: every order, or those needed within the predefined deadline (hours).
	/// </summary>
	public enum OrderAlertTypeCode
	{
		AllOrders = 'A',
		DeadlinePredefined = 'P'
	}
}
