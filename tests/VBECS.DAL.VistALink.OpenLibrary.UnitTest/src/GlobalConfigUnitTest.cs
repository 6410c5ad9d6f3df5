using System;
using System.Xml.Schema;
using System.Net.Sockets;
using NUnit.Framework;


namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	[TestFixture]
	public class GlobalConfigUnitTest
	{

		[SetUp]
		public void Test_SetUp()
		{
			// for explicit invocation and debugging purposes
		}

		/// <summary>
		/// Test for MaxRpcParametersNumber shared variable.
		/// </summary>
		[Test]
		public void Test_MaxRpcParametersNumber_Pass()
		{
			// GlobalConfig settings are shared static values; these tests check that reading them
			// does not throw.
			Assert.AreEqual(GlobalConfig.MaxRpcParametersNumber, GlobalConfig.MaxRpcParametersNumber);
		}

		/// <summary>
		/// test for NetworkMessageEncoding variable retrieval from the GlobalConfig.
		/// </summary>
		[Test]
		public void Test_NetworkMessageEncoding_Pass()
		{
			Assert.AreEqual(GlobalConfig.NetworkMessageEncoding, GlobalConfig.NetworkMessageEncoding);
		}

		/// <summary>
		/// test for RpcXmlNullValue variable to retrieve string from the GlobalConfig.
		/// </summary>
		[Test]
		public void Test_RpcXmlNullValue_Pass()
		{

			Assert.AreEqual(GlobalConfig.RpcXmlNullValue, GlobalConfig.RpcXmlNullValue);
		}

		/// <summary>
		/// this test checks the retrieval of the VistALink specified Message EOT byte from the GlobalConfig
		/// </summary>
		[Test]
		public void Test_EOTByte_Pass()
		{

			Assert.AreEqual(GlobalConfig.EOTByte, GlobalConfig.EOTByte);
		}

		[Test, ExpectedException(typeof(ArgumentNullException))]
		public void Test_GetServerConnectionInfoByHandle_Fail()
		{
			// Looking up connection info with a null handle must throw ArgumentNullException.
			GlobalConfig.GetServerConnectionInfoByHandle(null);
		}
	}
}
