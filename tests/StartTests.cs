/*
 * Checks that building the menu scene the way the host does sets up the payment service and
 * progress and signs the device in with the game server.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void HostStartCreatesInitialisesAndAuthorisesThePartnersService()
	{
		// Reset is used instead of Start so the test keeps the server and can inspect the requests
		// it received.
		GameServer server = TestGame.Reset();
		MenuScene.Build();
		PlayerLoop.Run(1f);
		Assert.Same(Integration.instance.GetComponent<AbstractPaymentService>(), The.paymentService);
		Assert.IsType<AndroidPlayStore>(The.paymentService);
		Assert.NotNull(The.progress);
		Assert.True(Auth.CanPlay());
		Assert.NotNull(Auth.currentAuth);
		Assert.Contains(server.received, r => r.path.EndsWith("auth/device"));
		TestGame.NoErrors();
	}
}
