// Network: the ticket is fetched before a write request, which sends it and drops it on success.
using System.IO;
using Xunit;
using static PrilaLio.GameConnectProt;

[Collection("network")]
public class NetworkTicketTests : NetworkServerTestBase
{
	[Fact]
	public void TicketFetchedBeforeTheWriteIsSentAndDropped()
	{
		File.WriteAllLines(Path.Combine(m_dir, "ticket.txt"), new[] { "b 1", "s T-42" });
		MenuScene manager = new MenuScene();
		LocalSaveData.deleteTicketID();
		string sent = null;
		run(LocalSaveData.createGetTicketThread(manager, false));
		run(new NetworkThreadObject(() => {
			sent = LocalSaveData.getTicketID();
			return new set_background_id_Q { user_id = LocalSaveData.getUserID(), ticket_id = sent, background_id = 2 };
		}, manager.createSuccessCall(r => LocalSaveData.deleteTicketID()), manager.createErrorCall(() => { }), false));
		Assert.Equal("T-42", sent);
		Assert.False(LocalSaveData.isTicket());
	}
}
