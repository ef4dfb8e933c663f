/*
 * Checks the game's outside services through their logged calls. It covers saving progress across
 * a restart, store and share links, stats requests, interstitials and banners. StatsServer is a
 * local HTTP listener set as http_proxy, so the game's stat GETs reach it with their full URL in
 * the request line. The tests poll that list, while ads, links and sharing are read from the
 * console log GameRun captures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static GameRun;

public class ServicesTests
{
	[Fact]
	public void ProgressSurvivesARestart()
	{
		using GameRun run = new GameRun("energy_time", Now.ToString());
		run.Click("Settings");
		run.Wait(1);
		run.Click("LangRu");
		run.Click("SettingsClose");
		run.Wait(1);
		run.OpenLevel(1);
		run.Tap(0, 0);
		run.Wait(3);
		run.Tap(2, 0);
		run.Wait(3);
		// After one level won and 7 taken, energy is 93 out of the default 100, and gold is 1 from
		// the first win.
		run.Core.SaveEnergyMinus(7);

		run.Restart();
		Assert.Equal(1, run.Core.user_gold);
		Assert.Equal(93, run.Core.user_energy);
		Assert.Equal(Localize.LanguageType.RU, Localize.GetInstance().currentLanguage);
		run.OpenLevelSelect();
		Assert.Equal("block_complete", run.Sprite("levels1_btn_1"));
		Assert.Equal("block_open", run.Sprite("levels1_btn_2"));
	}

	[Fact]
	public void StoreLinksOpenAndShareAndFacebookLogTheirCalls()
	{
		using GameRun run = new GameRun();
		// Each button writes its call to the captured console log instead of leaving the process.
		run.Click("Like");
		Assert.Contains("Application.OpenURL: market://details?id=com.AldaNex.ZombieBlast", run.Log);
		run.Wait(0.3f);
		run.Click("MoreGames");
		Assert.Contains("Application.OpenURL: market://search?q=pub:Example Studio", run.Log);
		run.Wait(0.3f);
		run.Click("Share");
		Assert.Contains("Share: Zombie Blast | Let's play with me Zombie Blast", run.Log);
		run.Wait(0.3f);
		run.Click("FacebookLogout");
		Assert.Contains("Facebook: logged out", run.Log);
		run.Wait(0.3f);
		run.Click("FacebookShare");
		Assert.Contains("Share: Hello Share Intent", run.Log);
	}

	// A stats server of the test's own on 127.0.0.1, reached as the http_proxy: it keeps each request line.
	sealed class StatsServer : IDisposable
	{
		/// <summary>
		/// Port 0 lets the OS pick a free port, which is then read back for http_proxy.
		/// </summary>
		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		public readonly List<string> requests = new List<string>();

		public StatsServer()
		{
			listener.Start();
			// With this proxy set, HTTP requests are sent here as proxy requests, so their first
			// line carries the absolute URL.
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while (true)
			{
				using TcpClient client = await listener.AcceptTcpClientAsync();
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream);
				string line = await reader.ReadLineAsync();
				// Header lines are read and dropped up to the blank line that ends them, so only
				// the request line is kept.
				while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
				lock (requests) requests.Add(line);
				// A minimal 200 response with a two-byte body and Connection: close, so the client
				// reads a whole answer.
				byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
				await stream.WriteAsync(answer);
			}
		}

		public string WaitFor(string part)
		{
			// Polls up to 100 times with 50 ms sleeps, about five seconds, and returns null if no
			// request contains the part.
			for (int i = 0; i < 100; i++)
			{
				// Serve adds to the list from another thread, so reads take the same lock.
				lock (requests)
				{
					string found = requests.FirstOrDefault(r => r.Contains(part));
					if (found != null) return found;
				}
				Thread.Sleep(50);
			}
			return null;
		}

		public void Dispose()
		{
			// Clearing http_proxy stops later runs from sending to this stopped listener.
			Environment.SetEnvironmentVariable("http_proxy", null);
			listener.Stop();
		}
	}

	[Fact]
	public void LevelArcadeAndLowEnergySendTheirStatsWithTheKeptUserId()
	{
		using StatsServer server = new StatsServer();
		using GameRun run = new GameRun("energy", 8, "energy_time", Now.ToString());
		run.OpenLevel(1);
		// The GUCode line is split on tabs to get its value; Trim drops a trailing carriage return
		// if the file has one.
		string code = run.Prefs.Split('\n').Single(l => l.StartsWith("GUCode")).Split('\t')[2].Trim();
		Assert.StartsWith("user_", code);
		Assert.Equal("GET http://stats.example/stat.php?id=" + code + "&level=1 HTTP/1.1", server.WaitFor("stat.php?id=" + code));

		run.Click("PauseButton");
		run.Wait(1);
		run.Click("PauseMenu");
		run.Wait(2);
		// Energy 8 minus 5 for leaving the level gives 3.
		Assert.Equal(3, run.Core.user_energy);
		Assert.Equal("GET http://stats.example/stat_energy_over.php?id=" + code + " HTTP/1.1", server.WaitFor("stat_energy_over.php?id=" + code));

		// Unlimited energy is set directly so arcade can start despite only 3 energy.
		run.Core.user_unlim_energy = 1;
		run.Click("Arcade");
		run.Wait(2);
		Assert.Equal("GET http://stats.example/stat_arcada.php?id=" + code + "&level=1 HTTP/1.1", server.WaitFor("stat_arcada.php?id=" + code));
	}

	[Fact]
	public void EveryThirdVictoryPastLevelTenShowsAnInterstitial()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(11));
		// With 11 completed the select opens on levels 11 to 20, so one previous page brings level
		// 1 into view.
		run.OpenLevelSelect();
		run.Click("PreviousPage");
		run.Wait(1);
		run.Click("levels1_btn_1");
		run.Wait(2);
		for (int win = 1; win <= 3; win++)
		{
			Assert.DoesNotContain("AdMob: interstitial shown", run.Log);
			run.Tap(0, 0);
			run.Wait(3);
			run.Tap(2, 0);
			run.Wait(3);
			Assert.True(run.WindowOpen(GUI_Manager.WindowType.Victory));
			if (win < 3)
			{
				run.Click("VictoryRetry");
				run.Wait(2);
			}
		}
		// Exactly one log line must match, so only the third win showed the ad.
		Assert.Single(run.Log.Split('\n'), l => l == "AdMob: interstitial shown");
	}

	[Fact]
	public void BannersAreCreatedShownHiddenAndDestroyedOnCall()
	{
		using GameRun run = new GameRun();
		GoogleAdMobManager ads = GoogleAdMobManager.GetInstance();
		ads.CreateBannerCustomPos(10, 20);
		// The custom-position banner gets id 1 and the medium rectangle size.
		Assert.Contains("AdMob: banner 1 created, MEDIUM_RECTANGLE", run.Log);
		ads.BannerShow();
		Assert.True(ads.IsAdsOpened());
		ads.BannerHide();
		Assert.False(ads.IsAdsOpened());
		ads.BannerDestrouy();
		Assert.Contains("AdMob: banner 1 destroyed", run.Log);
		// After destroy, the manager still reports ads as ready.
		Assert.True(ads.IsAdsReady());
	}
}
