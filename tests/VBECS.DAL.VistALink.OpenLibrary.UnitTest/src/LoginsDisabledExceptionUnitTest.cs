/*
 * Checks that LoginsDisabledException keeps the FaultInfo it is given, accepts null for it, and
 * reports itself as fatal even without fault details.
 */
using System.Net.Sockets;
using NUnit.Framework;


namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	[TestFixture]
	public class LoginsDisabledExceptionUnitTest
	{
		[Test]
		public void Test_Constructor_Pass_1()
		{
			FaultInfo info = FaultInfoUnitTest.GetTestFaultInfoInstance();
			Assert.AreEqual(info, new LoginsDisabledException(info).FaultInfo);
		}

		[Test]
		public void Test_Constructor_Pass_2()
		{
			Assert.IsNull(new LoginsDisabledException(null).FaultInfo);
		}

		[Test]
		public void Test_IsFatal_Pass()
		{
			Assert.IsTrue(new LoginsDisabledException(null).IsFatal);
		}
	}
}
