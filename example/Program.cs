// The host's part of the game: builds what the engine's scene would hold, each object named after
// the field that it fills, inactive under one root; sets the public fields, activates the root and
// runs the engine stand-in's frame loop until the game quits. GUI positions are in pixels of the
// 1024x714 screen, from the bottom left.
using UnityEngine;
using System;

public static class Scene
{
	/// <summary>
	/// Parent of everything Make builds without an explicit parent; Build creates it first and
	/// inactive, so Make must not be called before Build.
	/// </summary>
	static Transform root;

	/// <summary>
	/// Makes a named object under parent, or under root when parent is null, at a local position,
	/// and adds the listed component types in order; with no types it is a bare transform used as a
	/// marker or a group.
	/// </summary>
	static GameObject Make(string sName, Transform parent, Vector3 pos, params Type[] types)
	{
		GameObject gbj = new GameObject(sName);
		gbj.transform.parent = parent ?? root;
		gbj.transform.localPosition = pos;
		foreach( Type t in types )
			gbj.AddComponent(t);
		return gbj;
	}

	/// <summary>
	/// Converts pixels into fractions of the 1024x714 screen, e.g. (100, 690) becomes about (0.098,
	/// 0.966); z 1 puts labels in front of pictures, which sit at z 0.
	/// </summary>
	static GUIText Label(string sName, float x, float y, Transform parent = null)
	{
		return Make(sName, parent, new Vector3(x/1024, y/714, 1), typeof(GUIText)).GetComponent<GUIText>();
	}

	static GUITexture Picture(string sName, float x, float y, float w, float h, Transform parent = null)
	{
		GUITexture gui = Make(sName, parent, new Vector3(x/1024, y/714, 0), typeof(GUITexture)).GetComponent<GUITexture>();
		// A zero scale leaves the size to pixelInset alone, and the inset of -w/2, -h/2 centres it
		// on the point: a 60x40 button at (40, 600) covers x 10 to 70 and y 580 to 620.
		gui.transform.localScale = Vector3.zero;
		gui.pixelInset = new Rect(-w/2, -h/2, w, h);
		gui.texture = new Texture { name = sName };
		return gui;
	}

	static GUITexture FullScreen(string sName)
	{
		// Centred at half of 1024 and 714, with an inset the size of the screen, so the picture
		// covers all of it.
		return Picture(sName, 512, 357, 1024, 714);
	}

	static T Button<T>(string sName, float x, float y, Transform parent = null, params string[] textures) where T : ZYButton
	{
		T btn = Picture(sName, x, y, 60, 40, parent).gameObject.AddComponent<T>();
		// With no texture names the button gets one texture named after itself; music passes two,
		// so index 0 shows music and index 1 mute.
		if( textures.Length == 0 )
			textures = new[] { sName };
		btn.textures = Array.ConvertAll(textures, s => new Texture { name = s });
		return btn;
	}

	public static void Build()
	{
		root = new GameObject("scene").transform;
		root.gameObject.SetActive(false);

		// pos1 and pos2 are bare markers handed to the camera controller; the camera starts at
		// pos1, 60 up and 60 back, tilted 40 degrees down.
		Transform pos1 = Make("pos1", null, new Vector3(0, 60, -60)).transform;
		pos1.localRotation = Quaternion.Euler(40, 0, 0);
		Transform pos2 = Make("pos2", null, new Vector3(0, 25, -30)).transform;
		pos2.localRotation = Quaternion.Euler(35, 0, 0);
		GameObject gbjCamera = Make("camera", null, pos1.localPosition, typeof(Camera), typeof(GUILayer));
		gbjCamera.transform.localRotation = pos1.localRotation;
		ZYCameraController zyCamera = gbjCamera.AddComponent<ZYCameraController>();
		zyCamera.pos1 = pos1;
		zyCamera.pos2 = pos2;
		zyCamera.rectCamera = new Rect(0, 0, 1024, 714);

		// The award cards lie 5 units in front of the camera, 1.2 apart: card i is under pixel
		// x = 512 + (i-2.5)*148, y = 357.
		GameObject gbjAward = Make("awardscreen", gbjCamera.transform, new Vector3(0, 0, 5));
		ZYAwardScreenController zyAward = gbjAward.AddComponent<ZYAwardScreenController>();
		// Each card has a BoxCollider, the only kind Physics.Raycast tests, and the TextMesh that
		// ZYAward.SetAward writes; the highlight below has no collider, so a ray never picks it.
		for( int i=0; i<6; i++ )
			zyAward.zyAwards[i] = Make("award" + i, gbjAward.transform, Vector3.zero, typeof(BoxCollider), typeof(TextMesh), typeof(ZYAward)).GetComponent<ZYAward>();
		zyAward.zyAwardsSelect = Make("awardselect", gbjAward.transform, Vector3.zero, typeof(Renderer), typeof(ZYAward)).GetComponent<ZYAward>();
		// The logo, on layer 8, is drawn by a camera of its own, which stays on while the main
		// camera's GUI layer is off; so is the countdown, which counts the pick down.
		zyCamera.camera.cullingMask = ~(1 << 8);
		// The mask 1 << 8 is 256, so this camera, a child at the main camera's own spot, sees
		// layer 8 only, while the main camera's mask above drops just that layer.
		Make("awardcamera", gbjCamera.transform, Vector3.zero, typeof(Camera), typeof(GUILayer)).GetComponent<Camera>().cullingMask = 1 << 8;
		zyAward.guiAwardLogo = Picture("awardlogo", 512, 357, 400, 200);
		zyAward.guiAwardLogo.gameObject.layer = 8;
		zyAward.guiAwardLogo.gameObject.SetActive(false);
		gbjAward.SetActive(false);

		// The game controller is made before the interface, whose Start reads the channel.
		GameObject gbjGame = Make("game", null, Vector3.zero, typeof(AudioSource));
		ZYGameController zyGame = gbjGame.AddComponent<ZYGameController>();
		zyGame.audioClipWait = new AudioClip("wait");
		zyGame.audioClipNormal = new AudioClip("normal");
		zyGame.audioClipGun = new AudioClip("gun");
		zyGame.audioClipDasanyuan = new AudioClip("dasanyuan");
		zyGame.audioClipDasixi = new AudioClip("dasixi");
		zyGame.audioClipLight = new AudioClip("light");
		zyGame.audioClipReward = new AudioClip("reward");
		zyGame.audioClipResult = new AudioClip("result");
		zyGame.zyResultScreen = FullScreen("resultscreen").gameObject.AddComponent<ZYResultScreenController>();
		zyGame.zyResultScreen.gameObject.SetActive(false);
		zyGame.zyAwardScreen = zyAward;
		zyGame.zyCountDown = Label("countdown", 512, 620).gameObject.AddComponent<ZYCountDown>();
		zyGame.zyCountDown.gameObject.layer = 8;
		zyGame.guiPleaseBet = FullScreen("pleasebet");
		zyGame.guiPleaseBet.gameObject.SetActive(false);
		zyGame.guiStartGame = FullScreen("startgame");
		zyGame.guiStartGame.gameObject.SetActive(false);
		zyGame.yunTran = Make("yun", null, new Vector3(0, 50, 0), typeof(Renderer)).transform;
		// Unlike the other full-screen pictures this one is left active; ZYDefines starts the game
		// state at WaitStart.
		zyGame.gbjWaitStart = FullScreen("waitstart").gameObject;

		ZYInterface zyInterface = Make("interface", null, Vector3.zero).AddComponent<ZYInterface>();
		// The player's labels stack 20 pixels apart at x 100; goldtype and goldtytype share one
		// spot left of the gold label.
		zyInterface.guiNick = Label("nick", 100, 690);
		zyInterface.guiGold = Label("gold", 100, 670);
		zyInterface.guiLevel = Label("level", 100, 650);
		zyInterface.goldType = Picture("goldtype", 80, 670, 16, 16);
		zyInterface.goldTyType = Picture("goldtytype", 80, 670, 16, 16);
		zyInterface.guiTitle = Picture("title", 512, 690, 300, 40);
		zyInterface.btnMusic = Button<ZYButton>("music", 40, 600, null, "music", "mute");
		zyInterface.btnSpeak = Button<ZYButton>("speak", 40, 550);
		zyInterface.btnBag = Button<ZYButton>("bag", 40, 500);
		zyInterface.btnMoney = Button<ZYButton>("money", 40, 450);
		zyInterface.btnItem = Button<ZYButton>("item", 40, 400);
		zyInterface.btnQQ = Button<ZYButton>("qq", 40, 350);
		// The chip button writes the chip value to a GUIText on its own object, so one is added
		// here.
		zyInterface.btnChip = Button<ZYChipButton>("chip", 500, 40);
		zyInterface.btnChip.gameObject.AddComponent<GUIText>();
		// The bottom row sits at y 40, 100 pixels apart; auto and autocancel share x 800 and only
		// auto starts shown.
		zyInterface.btnContinue = Button<ZYButton>("continue", 600, 40);
		zyInterface.btnCancel = Button<ZYButton>("cancel", 700, 40);
		zyInterface.btnAuto = Button<ZYButton>("auto", 800, 40);
		zyInterface.btnAutoCancel = Button<ZYButton>("autocancel", 800, 40);
		zyInterface.btnAutoCancel.gameObject.SetActive(false);
		zyInterface.btnCardx2 = Button<ZYButton>("cardx2", 600, 100);
		zyInterface.btnCardSGod = Button<ZYButton>("cardsgod", 700, 100);
		zyInterface.btnCardScore = Button<ZYButton>("cardscore", 800, 100);
		zyInterface.gbjHorn = Picture("horn", 980, 690, 40, 40).gameObject;
		zyInterface.guiTyToGold = Make("tytogold", null, Vector3.zero);
		zyInterface.textTyToGold = Label("tytogoldtext", 512, 400, zyInterface.guiTyToGold.transform);
		zyInterface.btnTyToGold = Button<ZYButton>("tytogoldbutton", 512, 340, zyInterface.guiTyToGold.transform);
		zyInterface.guiTyToGold.SetActive(false);

		Make("betbuttons", null, Vector3.zero, typeof(ZYBetButtonController));
		Make("betinfo", null, Vector3.zero, typeof(ZYBetInfoController));
		Make("lights", null, Vector3.zero, typeof(ZYLightController));

		ZYPointerController zyPointer = Make("pointer", null, Vector3.zero).AddComponent<ZYPointerController>();
		// The pointer light is a child one unit up, so it turns with the pointer when DoRound
		// rotates the pointer's transform.
		zyPointer.zyPointer = Make("pointerlight", zyPointer.transform, new Vector3(0, 1, 0), typeof(Renderer), typeof(ZYPanel)).GetComponent<ZYPanel>();
		zyPointer.zyDapao = Label("dapao", 512, 500).gameObject.AddComponent<ZYDapao>();
		zyPointer.zyDasanxuan = Picture("dasanyuan", 512, 500, 300, 80).gameObject.AddComponent<Animation>();
		zyPointer.zyDasixi = Picture("dasixi", 512, 500, 300, 80).gameObject.AddComponent<Animation>();
		zyPointer.zySendLight = Label("sendlight", 512, 500).gameObject.AddComponent<ZYSendLight>();
		// All five start inactive: the pointer light as a closed ZYPanel, while ZYDapao.Play
		// activates the cannon when it runs.
		foreach( Component c in new Component[] { zyPointer.zyPointer, zyPointer.zyDapao, zyPointer.zyDasanxuan, zyPointer.zyDasixi, zyPointer.zySendLight } )
			c.gameObject.SetActive(false);

		Make("stand", null, Vector3.zero, typeof(ZYStandController));

		ZYSoundController zySound = Make("sound", null, Vector3.zero, typeof(AudioSource)).AddComponent<ZYSoundController>();
		// Order matters: Play indexes these with the light id minus 1, so red, green and yellow
		// must match ids 1, 2 and 3.
		zySound.audioClipLights = new[] { new AudioClip("red"), new AudioClip("green"), new AudioClip("yellow") };
		// audioClipAnimals already holds four slots; animal1 to animal4 fill indexes 0 to 3, for
		// animal ids 1 to 4.
		for( int i=0; i<4; i++ )
			zySound.audioClipAnimals[i] = new AudioClip("animal" + (i+1));

		// The roll text starts empty, so its first Update moves it to x 1, the right edge, and
		// takes the first queued text.
		Label("rolltext", 512, 20).gameObject.AddComponent<ZYRollTextController>();
		Make("historybar", null, Vector3.zero, typeof(ZYHistoryController));

		Make("colors", null, Vector3.zero, typeof(ZYColorController));
		for( int i=0; i<3; i++ )
			Make("color" + i, null, new Vector3(i*20-20, 30, 50), typeof(Renderer), typeof(ZYColor));

		ZYAnimalCelebrateController zyCelebrate = Make("celebrate", null, new Vector3(0, 5, 0)).AddComponent<ZYAnimalCelebrateController>();
		zyCelebrate.animals = new GameObject[4];
		for( int i=0; i<4; i++ )
			zyCelebrate.animals[i] = Make("celebrate" + (i+1), zyCelebrate.transform, Vector3.zero, typeof(Renderer));

		root.gameObject.SetActive(true);
	}

	static void Main()
	{
		// Build must finish before Run, which runs frames until Application.Quit is called.
		Build();
		Application.Run();
	}
}
