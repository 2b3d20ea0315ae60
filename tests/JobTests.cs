/*
 * Plays levels through Host from typed lines, then checks the live scene objects and the engine
 * log. Play rebuilds the world with Host.Start and points Engine.log at the test's own list, so
 * log checks see only that run. Run feeds further lines into the same world, and Use drives a
 * surgery tool through a press, a contact and a wait. Of, Alpha and Playing look objects up by
 * name in the live scene, so a missing name fails with a null reference.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a level in the host from typed lines, as a player would, and reads the scene.</summary>
public class JobTests
{
	readonly List<string> log = new List<string>();

	void Play(int level, params string[] lines)
	{
		// The log is cleared before Host.Start, so the "level N loaded" line is entry 0. The M2
		// test relies on this when it reads entries 1 and 2.
		log.Clear();
		// Engine.log is static, so each test points it at its own list again.
		Engine.log = log.Add;
		Host.Start(level);
		Run(lines);
	}

	static void Run(params string[] lines)
	{
		foreach (var line in lines) Host.Run(line);
	}

	/// <summary>Picks the tool up and drops it on each mark in turn, waiting out its animation.</summary>
	static void Use(string tool, params string[] marks)
	{
		// Each mark gets a press, a contact, and then 3.5 s = 175 frames for the tool's animation
		// to finish.
		foreach (var mark in marks) Run($"send {tool} OnMouseDown", $"touch {tool} {mark}", "wait 3.5");
	}

	static Transform Of(string name) => GameObject.Find(name).transform;

	static float Alpha(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().color.a;

	static bool Playing(string name) => GameObject.Find(name).GetComponent<AudioSource>().isPlaying;

	[Fact]
	public void M1_the_menu_plays_sbg_slides_in_and_shakes()
	{
		// After 1 s (50 frames), play has slid from its built y of -6 up to -0.5.
		Play(0, "wait 1");
		Assert.True(Playing("sbg"));
		Assert.False(Playing("sbg1"));
		Assert.Equal(-0.5f, Of("play").position.y, 3);
		Run("wait 0.5");
		Assert.Equal(2.8f, Of("title_1").position.y, 3);
		Run("wait 0.1");
		// A nonzero z shows the shake wobble has begun once the scripts are on.
		Assert.NotEqual(0, Of("play").eulerAngles.z);
		Assert.NotEqual(0, Of("title_1").eulerAngles.z);
	}

	[Fact]
	public void M1_back_at_the_menu_with_sbg_playing_sbg1_plays_instead()
	{
		// Goes to level 1 with Next, waits there, then goes back with Escape. The last log line
		// shows the menu was loaded again.
		Play(0, "wait 0.1", "send MainMenu Next", "wait 11.5", "key Escape", "wait 0.04");
		Assert.Equal("level 0 loaded", log[^1]);
		Assert.False(Playing("sbg"));
		Assert.True(Playing("sbg1"));
	}

	[Fact]
	public void M2_policy_and_more_open_their_addresses()
	{
		Play(0, "wait 0.1", "send MainMenu Policy", "send MainMenu More");
		// Entry 0 is "level 0 loaded", so the two OpenURL lines follow it in the order they were
		// called.
		Assert.Equal(new[] { "OpenURL https://studio.example/about/", "OpenURL https://studio.example/apps/" }, log.GetRange(1, 2));
	}

	[Fact]
	public void M3_next_fades_pans_moves_the_boat_and_char_then_loads_level_1()
	{
		Play(0, "wait 0.1", "send MainMenu Next", "wait 0.42");
		// 0.42 s into the fade, the colour is compared in the stub's 0–255 string form.
		Assert.Equal("36,31,31,255", GameObject.Find("fade").GetComponent<SpriteRenderer>().color.ToString());
		Run("wait 5.6");
		// Positions are compared to three decimals, so the tween timing must match to the frame.
		Assert.Equal(8.84f, Of("cam").position.y, 3);
		Run("wait 0.5");
		Assert.Equal(0, Alpha("fade"));
		Assert.Equal("(3.05, 10.26, 0.00)", Of("boat").position.ToString());
		Assert.NotEqual(-3, Of("char").position.x);
		Run("wait 4.5");
		Assert.Equal(1, Of("mask").localScale.x);
		// Level 1 is not loaded yet 11.02 s after Next, but it is by 11.52 s.
		Assert.DoesNotContain("level 1 loaded", log);
		Run("wait 0.5");
		Assert.Equal("level 1 loaded", log[^1]);
	}

	[Fact]
	public void P1_the_pop_panel_slides_in_and_drops_out_after_4_s()
	{
		// Levels 1 to 3 each build the pop panel at y -10. It must be at 0 by 0.5 s and back at
		// -10 by 4.3 s.
		foreach (int level in new[] { 1, 2, 3 })
		{
			Play(level, "wait 0.5");
			Assert.Equal("(0.00, 0.00, 0.00)", Of("pop").position.ToString());
			Run("wait 3.8");
			Assert.Equal(-10, Of("pop").position.y);
		}
	}

	[Fact]
	public void N1_next_loads_the_level_after_and_escape_the_level_before()
	{
		// Engine.levels has five entries, so Next on the last level logs that level 5 is not in
		// the build.
		Play(1, "wait 0.1", "send RoomScene_2 next", "wait 0.1", "send Surgery next", "wait 0.1", "send MermaidCapture next", "wait 0.1", "send TruckDriver next");
		Assert.Equal(new[] { "level 1 loaded", "level 2 loaded", "level 3 loaded", "level 4 loaded", "no level 5 in the build" }, log);
		foreach (int level in new[] { 1, 3 })
		{
			// Frame clears keys after each frame, so Escape lasts one frame and one 0.02 s wait is
			// enough.
			Play(level, "wait 0.1", "key Escape", "wait 0.02");
			Assert.Equal($"level {level - 1} loaded", log[^1]);
		}
	}

	[Fact]
	public void S1_each_clip_mark_takes_the_clip_which_flies_back_and_the_third_unlocks_paste()
	{
		Play(2, "wait 0.1", "send clip OnMouseDown", "touch clip t_1", "wait 0.6");
		Assert.True(Playing("s_clip"));
		Assert.Equal("clip", GameObject.Find("clip").GetComponent<SpriteRenderer>().sprite.name);
		Assert.NotEqual(0, Of("clip").eulerAngles.z);
		Assert.Equal(0, Of("t_1").localScale.x);
		Run("wait 2.9");
		// The clip is back at its built spot (-1, -3) with defaultClip. Use on t_2 and t_3 needs
		// the Drag that the first contact took off to be back on the clip.
		Assert.Equal("(-1.00, -3.00, 0.00)", Of("clip").position.ToString());
		Assert.Equal("defaultClip", GameObject.Find("clip").GetComponent<SpriteRenderer>().sprite.name);
		Use("clip", "t_2", "t_3");
		Run("wait 1.5");
		// After the third mark, clip is faded to 0.5, and paste is full and has its collider on.
		Assert.Equal(0.5f, Alpha("clip"));
		Assert.Equal(0.5f, Of("clip_done").localScale.x);
		Assert.Equal(1, Alpha("paste"));
		Assert.True(GameObject.Find("paste").GetComponent<Collider>().enabled);
		Assert.Equal(0.5f, Of("ind3").localScale.x);
	}

	[Fact]
	public void S2_the_four_creams_grow_and_unlock_drop()
	{
		Play(2, "wait 0.1");
		Use("clip", "t_1", "t_2", "t_3");
		Use("paste", "c_1", "c_2", "c_3");
		// A pasted cream mark grows to 0.5, and drop stays half faded until the fourth cream.
		Assert.Equal(0.5f, Of("c_3").localScale.x);
		Assert.Equal(0.5f, Alpha("drop"));
		Use("paste", "c_4");
		Assert.Equal(0.5f, Alpha("paste"));
		// After the fourth cream, paste has no Drag left, so it can no longer be dragged.
		Assert.Null(GameObject.Find("paste").GetComponent<Drag>());
		Assert.Equal(1, Alpha("drop"));
		Assert.True(GameObject.Find("drop").GetComponent<Collider>().enabled);
		Assert.Equal(0.5f, Of("ind4").localScale.x);
	}

	[Fact]
	public void S3_the_fourth_spray_fades_clears_every_mark_and_brings_next()
	{
		Play(2, "wait 0.1");
		Use("clip", "t_1", "t_2", "t_3");
		Use("paste", "c_1", "c_2", "c_3", "c_4");
		Use("drop", "g_1", "g_2", "g_3", "g_4");
		Assert.Equal(0.5f, Alpha("drop"));
		Assert.Equal("36,31,31,255", GameObject.Find("fade").GetComponent<SpriteRenderer>().color.ToString());
		// Each parent holds four children, and all of them are at scale 0 after the fourth spray,
		// including the spray children built at scale 1.
		foreach (var parent in new[] { "cream", "green", "spray" })
			for (int i = 0; i < 4; i++) Assert.Equal(0, Of(parent).GetChild(i).localScale.x);
		Run("wait 1.5");
		Assert.Equal(0, Alpha("fade"));
		// next is still at its built x of 8 after 1.5 s, and 3.5 s later it has moved to 2.44.
		Assert.Equal(8, Of("next").position.x);
		Run("wait 3.5");
		Assert.Equal(2.44f, Of("next").position.x);
	}

	[Fact]
	public void A_tool_on_a_mark_not_its_own_changes_nothing()
	{
		// clip on c_1 is not a pair that Drag accepts, so the script stays, no sound plays and the
		// clip stays where it was built.
		Play(2, "wait 0.1", "send clip OnMouseDown", "touch clip c_1", "wait 3.5");
		Assert.False(Playing("s_clip"));
		Assert.Equal(0, Of("c_1").localScale.x);
		Assert.Equal("(-1.00, -3.00, 0.00)", Of("clip").position.ToString());
		Assert.NotNull(GameObject.Find("clip").GetComponent<Drag>());
	}

	[Fact]
	public void A_tool_picked_up_again_flies_back_to_its_new_spot()
	{
		Play(2, "wait 0.1");
		Use("clip", "t_1");
		// OnMouseDown stores the current position in GameManager.oldPos. Pressing after the drag
		// to (3, 2) makes that the spot the clip flies back to.
		Run("send clip OnMouseDown", "mouse 3 2", "send clip OnMouseDrag", "send clip OnMouseDown", "touch clip t_2", "wait 3.5");
		Assert.Equal("(3.00, 2.00, 0.00)", Of("clip").position.ToString());
	}

	[Fact]
	public void D1_mermaid_box_clears_ind_and_brings_the_arrows()
	{
		// boat_box is gone from the scene 0.1 s after MermaidBox.
		Play(3, "wait 0.1", "send MermaidCapture MermaidBox", "wait 0.1");
		Assert.Null(GameObject.Find("boat_box"));
		Assert.Equal(0, Of("ind").localScale.x);
		Assert.Equal(1, Alpha("box"));
		Run("wait 1.1");
		// The arrows, built at y -6, have moved up to -4.1 within 1.2 s.
		Assert.Equal(-4.1f, Of("left").localPosition.y);
		Assert.Equal(-4.1f, Of("right").localPosition.y);
	}

	[Fact]
	public void D2_arrows_drive_between_0_and_the_limit_of_8_and_release_stops()
	{
		// Pressing right sets arrowName to "r", and holding then drives cam.
		Play(3, "wait 0.1", "send right OnMouseDown", "hold", "wait 1");
		Assert.InRange(Of("cam").position.x, 2.0f, 2.3f);
		// One turn of 5 s (OutQuad) from the first held frame, not a new tween each frame.
		Assert.InRange(Of("t_tyre_1").eulerAngles.z, -135, -125);
		Assert.NotEqual(0, Of("t_tyre_2").eulerAngles.z);
		Assert.Equal(0.5f, Of("ind1").localScale.x);
		Run("wait 5");
		// The limit of 8 holds before the lift: the bus stays.
		Assert.Equal(8, Of("cam").position.x);
		Assert.Equal(1, Alpha("b_bus_open"));
		Assert.False(Playing("s_0"));
		// Left brings cam from the limit of 8 back to 0 within 3.7 s, and it holds at 0.
		Run("send left OnMouseDown", "wait 3.7");
		Assert.Equal(0, Of("cam").position.x);
		Run("send right OnMouseDown", "wait 1", "release", "wait 0.02");
		float x = Of("cam").position.x, tyre = Of("t_tyre_1").eulerAngles.z;
		Run("wait 1");
		Assert.Equal(x, Of("cam").position.x);
		Assert.Equal(tyre, Of("t_tyre_1").eulerAngles.z);
		// After release, cam and the tyre stop, and arrowName is back at "Arrow-", GameManager's
		// value for no arrow.
		Assert.Equal("Arrow-", GameManager.Instance.arrowName);
	}

	[Fact]
	public void Holding_with_no_arrow_chosen_leaves_cam_still()
	{
		// With no arrow pressed, arrowName is still "Arrow-", so holding moves nothing.
		Play(3, "wait 0.1", "hold", "wait 1");
		Assert.Equal(0, Of("cam").position.x);
		Assert.Equal(0, Of("t_tyre_1").eulerAngles.z);
	}

	[Fact]
	public void D3_lift_btn_raises_the_lift_and_the_limit_to_11_and_ind1_stays_hidden()
	{
		// lift, built at local y 0, has risen to 0.84 after 1 s.
		Play(3, "wait 0.1", "send MermaidCapture liftBtn", "wait 1");
		Assert.Equal(0.84f, Of("lift").localPosition.y);
		Assert.True(GameObject.Find("f_particle").GetComponent<ParticleSystem>().isPlaying);
		Run("send right OnMouseDown", "hold", "wait 5.2");
		Assert.Equal(11, Of("cam").position.x);
		Assert.Equal(0, Of("ind1").localScale.x);
	}

	[Fact]
	public void D4_at_x_11_the_bus_leaves_and_its_sounds_play_once()
	{
		Play(3, "wait 0.1", "send MermaidCapture liftBtn", "send right OnMouseDown", "hold", "wait 5.2");
		Assert.Equal(1, Alpha("b_bus_close"));
		Assert.Equal(0, Alpha("b_bus_open"));
		Assert.Equal(0, Alpha("box"));
		Assert.True(Playing("s_0"));
		Assert.True(Playing("s_2"));
		// The sound is stopped by hand. Still being off 0.1 s later shows it is not played again
		// each frame.
		GameObject.Find("s_0").GetComponent<AudioSource>().Stop();
		Run("wait 0.1");
		Assert.False(Playing("s_0"));
		// Held on, the bus still reaches 25 on time: its tweens are made once, not every frame.
		Run("wait 7.1");
		Assert.Equal(25, Of("b_bus_close").position.x);
		Assert.NotEqual(0, Of("b_tyre_1").eulerAngles.z);
		Assert.Equal(13.5f, Of("next").position.x);
	}

	[Fact]
	public void T1_the_truck_drives_to_50_with_both_tyres_turning_alike()
	{
		// 23 s of holding right at the 0.02 s step is 1150 frames.
		Play(4, "wait 0.1", "send right OnMouseDown", "hold", "wait 23");
		Assert.Equal(50, Of("cam").position.x);
		// Still turning, one turn each 5 s: 23 s in, the fifth turn is at about -301.
		Assert.InRange(Of("b_tyre_1").eulerAngles.z, -310, -290);
		Assert.Equal(Of("b_tyre_1").eulerAngles.z, Of("b_tyre_2").eulerAngles.z);
		// Left for 1 s moves cam back 2 to 2.5 from 50, and both tyres still share one angle.
		Run("send left OnMouseDown", "wait 1", "release", "wait 0.02");
		Assert.InRange(Of("cam").position.x, 47.5f, 48);
		Assert.Equal(Of("b_tyre_1").eulerAngles.z, Of("b_tyre_2").eulerAngles.z);
		float x = Of("cam").position.x, tyre = Of("b_tyre_1").eulerAngles.z;
		Run("wait 1");
		Assert.Equal(x, Of("cam").position.x);
		Assert.Equal(tyre, Of("b_tyre_1").eulerAngles.z);
	}
}
