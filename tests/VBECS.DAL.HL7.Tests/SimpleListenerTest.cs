using System.Net.Sockets;
using System.Text;
using NUnit.Framework;
using renrelio.vbecs.DAL.HL7.Listener.Core;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.DAL.HL7.Tests
{
	[TestFixture]
	public class SimpleListenerTest
	{
		[Test]
		public void ListenerAnswersAFramedMessageWithAFramedAcknowledgmentAndEchoesThePing()
		{
			SimpleListener listener = new SimpleListener(HL7TestData.Interface("PT_UPDATE", 0));
			listener.Start();
			try
			{
				using (TcpClient client = new TcpClient("127.0.0.1", listener.Port))
				{
					NetworkStream stream = client.GetStream();
					byte[] frame = Encoding.ASCII.GetBytes("\u000b" + HL7TestData.UpdateMessage + "\u001c\r");
					stream.Write(frame, 0, frame.Length);

					StringBuilder answer = new StringBuilder();
					int b;
					while (!answer.ToString().EndsWith("\u001c\r") && (b = stream.ReadByte()) != -1)
						answer.Append((char)b);

					StringAssert.StartsWith("\u000bMSH|^~\\&|VBECS ADT|", answer.ToString());
					// The patient lookup needs the database, which is not here: the update is
					// answered with an error acknowledgment for its control ID.
					StringAssert.Contains("\rMSA|AE|5001235|", answer.ToString());

					// The service monitor's ping, a message without a message type, comes back as
					// its own text, unframed.
					string ping = "MSH|^~\\&|VBECS|VBECS MONITOR|||PING|10:15:00";
					frame = Encoding.ASCII.GetBytes("\u000b" + ping + "\u001c\r");
					stream.Write(frame, 0, frame.Length);
					byte[] echo = new byte[ping.Length];
					for (int read = 0; read < echo.Length; )
						read += stream.Read(echo, read, echo.Length - read);
					Assert.AreEqual(ping, Encoding.ASCII.GetString(echo));
				}
			}
			finally
			{
				listener.Stop();
			}
		}

		[Test]
		public void ServiceListenerWithoutItsDatabaseEndsInTheConnectionError()
		{
			Assert.Throws<SqlConnectionException>(delegate { new PatientUpdateHL7Listener(); });
		}
	}
}
