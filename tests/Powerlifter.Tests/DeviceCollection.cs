using Xunit;

namespace Powerlifter.Tests
{
	/// <summary>
	/// The device stand-in is one runtime per process and the app uses the fixed port 9125:
	/// every test that starts the app runs in this collection, one at a time.
	/// </summary>
	[CollectionDefinition("Device", DisableParallelization = true)]
	public class DeviceCollection
	{
	}
}
