/*
 * Plays battles end to end: the story battle after registration, a world-map stage fight, a timed
 * sweep, and BattleScene's replay, speed and close buttons. After a battle starts, host.watch is
 * called with the scene the battle returns to, before the result popup is read. The result popup,
 * the top bar and the Account in host.server.state are then compared. The stage test recreates
 * UserModel and logs in again to show that stage progress and strength are kept on the server.
 */
using System;
using GameServer;
using UnityEngine;
using weldarel.model;
using Xunit;

/// <summary>
/// Battles: BattleScene's playback by the clips' events, the story's battle, world-map stages (J34)
/// and sweeps (J35), through the scene scripts against the server stand-in.
/// </summary>
[Collection("Engine")]
public class BattleJobsTests
{
	/// <summary>
	/// FIGHT starts the fight from the stage popup that a MissionItem click opens.
	/// </summary>
	const string FIGHT = "call PopupMission(Clone) PopUpMission.onMission";

	[Fact]
	public void story_battle_plays_by_itself_then_the_hero_choice()
	{
		using (Host host = new Host()) {
			// A new registration goes on to StoryScene. Watching it runs the story battle through
			// to the hero choice.
			host.run("type username tanthu", "type password matkhau1", "call Script LoginScene.onRegisterClick", "call Script LoginScene.onEnterClick");
			Assert.True(host.scene("StoryScene"));
			host.watch("StoryScene");
			Assert.True(host.scene("BasicHeroSelect"));
		}
	}

	[Fact]
	public void J34_stage_fight_result_and_the_next_stage_kept_after_login()
	{
		using (Host host = new Host()) {
			Account acc = host.account("vuotai", "matkhau1", "Vượt Ải");
			host.enter("vuotai", "matkhau1");
			host.run("call Middle MiddleSceneItem.onStage");
			Assert.True(host.scene("WorldMapScene"));
			host.run("call Mission2 MissionItem.OnMissionClick");
			// Mission2 is refused before Mission1 has been won.
			Assert.Contains("Ải này chưa được mở", host.print("show Camera"));
			host.run("call Mission1 MissionItem.OnMissionClick", FIGHT);
			host.watch("WorldMapScene");
			string result = host.print("show PopupResult(Clone)");
			Assert.Contains("labelExp [UILabel \"10\"]", result);
			Assert.Contains("labelSilver [UILabel \"100\"]", result);
			Assert.Contains("silver [UILabel \"10100\"]", host.print("show Menu-top"));
			// One win gives silver 10000 + 100 = 10100 and exp 10. Strength drops by one to 99,
			// and currentMission moves to 2, so Mission2 opens.
			Assert.Equal(new[] { 10100L, 10, 99, 2 }, new[] { acc.silver, acc.exp, acc.strength, acc.currentMission });
			// The win also gave two items.
			Assert.Equal(2, acc.items.Count);

			// recreateModel drops the client state, so the second login reads everything from the
			// server. The next fight takes strength down to 98.
			UserModel.recreateModel();
			Application.LoadLevel("LoginScene");
			Assert.True(host.scene("LoginScene"));
			host.enter("vuotai", "matkhau1");
			host.run("call Middle MiddleSceneItem.onStage", "call Mission2 MissionItem.OnMissionClick", FIGHT);
			host.watch("WorldMapScene");
			Assert.Equal(98, acc.strength);
		}
	}

	[Fact]
	public void J35_sweep_a_cleared_stage_and_collect_it()
	{
		using (Host host = new Host()) {
			Account acc = host.account("canquet", "matkhau1", "Càn Quét");
			// Stage 1 is already cleared (currentMission 2), but level 4 is one short of the
			// sweep's level 5.
			acc.currentMission = 2;
			acc.level = 4;
			// a support hero lent by the clan is held (push 417)
			melrano.CommonVector lent = new melrano.CommonVector();
			lent.aLong.Add(41);
			lent.aString.Add("Thiên Long");
			acc.pushes.Add(new melrano.Action { actionId = 417, data = AccountActions.serialize(lent) });
			host.enter("canquet", "matkhau1");
			host.run("call Middle MiddleSceneItem.onStage", "call Mission1 MissionItem.OnMissionClick", "call PopupMission(Clone) PopUpMission.onClearMission");
			Assert.Contains("Bạn phải đạt cấp 5", host.print("show Camera"));

			// Both the client and the server level are raised, so the two agree.
			UserModel.getInstance().level = acc.level = 5;
			host.run("call PopupMission(Clone) PopUpMission.onClearMission", "call PopupMission(Clone) PopUpMission.nextCount", "call PopupMission(Clone) PopUpMission.autoMap");
			// nextCount raises the sweep to 2 runs. Strength is charged at one per run when the
			// sweep starts, as 98 shows.
			Assert.Equal(new[] { 2, 98 }, new[] { acc.autoCount, acc.strength });
			Assert.True(UserModel.getInstance().useAuto);
			host.run("call PopupMission(Clone) PopUpMission.doneAuto");
			// Collecting straight away is refused because the sweep time has not passed yet.
			Assert.Contains("Càn quét chưa hoàn thành", host.print("show Camera"));

			// Moving the server clock two minutes forward finishes the sweep, and the popup's
			// button then reads Nhận.
			host.server.state.clockOffset = TimeSpan.FromMinutes(2);
			host.run("call PopupMission(Clone) PopUpMission.close", "call Mission1 MissionItem.OnMissionClick");
			Assert.Contains("btnStop [UILabel \"Nhận\"]", host.print("show PopupMission(Clone)"));
			// collected with the support toggle on: the sweep does not use the held support hero
			host.run("click PopupMission(Clone)/toggSp", "call PopupMission(Clone) PopUpMission.doneAuto");
			// Two runs pay 2 × 100 silver and 2 × 10 exp, and autoCount returns to 0.
			// recieveHeroId is still 41, the held support hero.
			Assert.Contains("labelSilver [UILabel \"200\"]", host.print("show PopupResult(Clone)"));
			Assert.Equal(new[] { 10200L, 20, 0 }, new[] { acc.silver, acc.exp, acc.autoCount });
			Assert.Equal(41, UserModel.getInstance().recieveHeroId);
		}
	}

	[Fact]
	public void battle_buttons_replay_with_retry_and_close_at_once()
	{
		using (Host host = new Host()) {
			host.enter("xemlai", "matkhau1");
			host.run("call Middle MiddleSceneItem.onStage", "call Mission1 MissionItem.OnMissionClick", FIGHT);
			host.watch("WorldMapScene");
			host.run("call PopupResult(Clone) PopupResult.replay");
			Assert.True(host.scene("BattleScene"));
			Assert.Contains("ButtonRetry", host.print("show"));
			// Three clicks on the speed button leave speedGame at 1.
			host.run("click ButtonSpeed", "click ButtonSpeed", "click ButtonSpeed");
			Assert.Equal(1, UserModel.getInstance().speedGame);
			// Close leaves the replay at once for WorldMapScene.
			host.run("click ButtonClose");
			Assert.True(host.scene("WorldMapScene"));
		}
	}
}
