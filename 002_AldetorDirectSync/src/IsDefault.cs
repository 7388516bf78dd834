namespace Aldetor.DirectSync
{
	/// <summary>
	/// No is 0 and Yes is 1, so default(IsDefault) is No.
	/// </summary>
	internal enum IsDefault { No, Yes }
}
