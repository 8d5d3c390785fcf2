namespace Powerlifter.Binding
{
	/// <summary>
	///   Results of the <see cref="Binder"/> get and set calls.
	/// </summary>
	public static class BindResult
	{
		public const int Error = 0;
		public const int Success = 1;
		public const int NotFound = 2;
	}
}
