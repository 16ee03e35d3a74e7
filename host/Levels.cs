// The game host's levels: each builder creates the objects its scene holds and sets the fields
// an inspector would, with placeholder textures, clips and materials. No game rule is here.
using System.Collections.Generic;
using UnityEngine;

public static class Levels {

	public static void Register () {
		Engine.RegisterLevel(0, "Choose DragonFly", ChooseDragonFly);
		Engine.RegisterLevel(1, "Choose Race", ChooseRace);
		for(int i = 2; i <= 7; i++) {
			int numero = i;
			Engine.RegisterLevel(i, "Race " + (i - 1), () => Race(numero));
		}
		Engine.RegisterLevel(8, "Loading", () => Objet("GarbageCollect", null, Vector3.zero).AddComponent<GarbageCollect>());

		GameObject slide = Objet("Slide", null, Vector3.zero, new Vector3(10, 6, 1));
		Rendu(slide, "slide");
		Engine.RegisterPrefab("Slide", slide);
		Engine.RegisterPrefab("Popup Pause", Popup<Popup_Pause>("Popup Pause"));
		Engine.RegisterPrefab("Popup", Popup<Popup>("Popup"));
	}

	static void ChooseDragonFly () {
		Objet("PRESETS", null, Vector3.zero).AddComponent<PRESETS>();
		Transform modele = Libellule("DragonFly", null, new Vector3(0, 0, -50));
		RaceInit(modele.gameObject);
		OrbitAuto orbite = CameraPrincipale(new Vector3(0, 1.5f, -55)).gameObject.AddComponent<OrbitAuto>();
		orbite.target = Objet("Pivot", null, modele.position);
		Camera gui = CameraGui();
		GUI_choose_dragonfly choix = Objet("GUI", null, Vector3.zero).AddComponent<GUI_choose_dragonfly>();
		choix.left = Bouton("LEFT", gui, new Vector3(-6, 0, 10));
		choix.right = Bouton("RIGHT", gui, new Vector3(6, 0, 10));
		choix.gui_cam = gui;
		choix.df = modele;
		Bouton("Play", gui, new Vector3(0, -4, 10)).gameObject.AddComponent<ClickBouton_Play>();
		Son("Woosh");
		Son("Water drop");
	}

	static void ChooseRace () {
		CameraPrincipale(new Vector3(0, 1.5f, -55));
		Camera gui = CameraGui();
		// Created before the Play button, whose Update then runs after the one that copies the slide into currentRace.
		GUI_choose_race choix = Objet("GUI", null, Vector3.zero).AddComponent<GUI_choose_race>();
		choix.gui_cam = gui;
		GameObject diaporama = Objet("SlideShow", gui.transform, new Vector3(-5, 2, 30));
		SlideShow slideshow = diaporama.AddComponent<SlideShow>();
		for(int i = 1; i <= 6; i++) {
			slideshow.vignettes.Add(Image("vignette" + i));
		}
		diaporama.AddComponent<ScreenPlacement>();
		Bouton("LEFT", gui, new Vector3(-6, 0, 10));
		Bouton("RIGHT", gui, new Vector3(6, 0, 10));
		Bouton("BACK", gui, new Vector3(-6, 4, 10));
		Bouton("Play", gui, new Vector3(0, -4, 10)).gameObject.AddComponent<ClickBouton_Play>();
		Son("Woosh");
		Son("Water drop");
	}

	// The races differ only in where the obstacles stand.
	static void Race (int numero) {
		Transform joueur = Coureur("Joueur", 500, true);
		RaceInit(joueur.GetChild(0).gameObject).raceMode = true;

		Camera principale = CameraPrincipale(new Vector3(500, 1, -2));
		PositionInFOV pfov = principale.gameObject.AddComponent<PositionInFOV>();
		pfov.gObject = joueur.FindChild("FollowMe").gameObject;
		principale.gameObject.AddComponent<SkyboxClearFix>();
		EffectController effets = principale.gameObject.AddComponent<EffectController>();
		effets.generate2dReflection = principale.gameObject.AddComponent<Generate2DReflection>();
		effets.glowEffect = principale.gameObject.AddComponent<GlowEffectThreshold>();
		effets.motionBlur = principale.gameObject.AddComponent<MotionBlurEdge>();
		effets.colorCorrection = principale.gameObject.AddComponent<ColorCorrectionEffect>();
		Objet("ScreenDrops", principale.transform, Vector3.zero).AddComponent<ScreenDrops>();

		Camera gui = CameraGui();
		Transform boosts = Objet("Boosts", gui.transform, new Vector3(0, 3.5f, 10)).transform;
		Bouton("Boost_ref", gui, new Vector3(0, 3.5f, 10), 0.6f).parent = boosts;
		Bouton("Boost_idle_ref", gui, new Vector3(0, 3.5f, 10), 0.6f).parent = boosts;
		Objet("Camera popup", null, Vector3.zero).tag = "camera_popup";

		GUI_race course = Objet("GUI", null, Vector3.zero).AddComponent<GUI_race>();
		course.left = Bouton("LEFT", gui, new Vector3(-6, -3, 10));
		course.right = Bouton("RIGHT", gui, new Vector3(6, -3, 10));
		Bouton("BOOST BOUTON", gui, new Vector3(3, -3, 10));
		Bouton("PAUSE", gui, new Vector3(6, 3, 10));
		course.gui_cam = gui;
		course.control = joueur.GetComponentInChildren<DragonFlyControl>();
		course.GUIText_position = Objet("Position", null, Vector3.zero).AddComponent<GUIText>();
		course.GUIText_temps = Objet("Time", null, Vector3.zero).AddComponent<GUIText>();
		course.GUIText_BestTime = Objet("Best time", null, Vector3.zero).AddComponent<GUIText>();
		course.black = Objet("Black", null, new Vector3(0.5f, 0.5f, 0)).AddComponent<GUITexture>();
		course.black.texture = Image("black");
		course.poc = Objet("poc", null, Vector3.zero);
		course.poc.AddComponent<LeaderBoardSample>().enabled = false;

		Countdown countdown = Objet("Countdown", null, Vector3.zero).AddComponent<Countdown>();
		countdown.c1 = Chiffre("1");
		countdown.c2 = Chiffre("2");
		countdown.c3 = Chiffre("3");
		Son("Dong");
		Son("Ding");

		Coureur("IA 1", 496, false);
		Coureur("IA 2", 504, false);
		Coureur("IA 3", 508, false);

		for(int k = 0; k < 2; k++) {
			Arbre(500 + ((numero + k)%3 - 1)*4, 20 + 16*k);
		}
		GameObject decor = Objet("Decor", null, new Vector3(515, 0, 12));
		Rendu(Objet("Fleurs", decor.transform, new Vector3(515, 0, 12)), "fleurs");
		GameObject porte = Objet("Jump gate", null, new Vector3(502, 1.5f, 10), new Vector3(30, 3, 0.5f));
		Boite(porte, true).tag = "trigger";
		porte.AddComponent<DisableObjects>().theObject = decor;
		Boite(Objet("Finish", null, new Vector3(502, 1.5f, 60), new Vector3(40, 3, 0.5f)), true).tag = "finish";
		Rendu(Objet("Tornado", null, new Vector3(525, 5, 40), new Vector3(4, 10, 4)), "tornado").gameObject.AddComponent<tornado01_script>();
		Rendu(Objet("Water", null, new Vector3(500, -1, 30), new Vector3(60, 0.1f, 80)), "water").gameObject.AddComponent<SetRenderQueue>();
	}

	// A racer: a MegaShapeFollow root whose first child is the dragonfly.
	static Transform Coureur (string nom, float x, bool gamer) {
		GameObject racine = Objet(nom, null, new Vector3(x, 0, 0));
		MegaShapeFollow follow = racine.AddComponent<MegaShapeFollow>();
		Transform df = Libellule("DragonFly", racine.transform, new Vector3(x, 0.3f, 0));
		df.localScale = new Vector3(0.6f, 0.3f, 0.6f);
		Boite(df.gameObject, true).tag = "player";
		DragonFlyControl control = df.gameObject.AddComponent<DragonFlyControl>();
		control.gamer = gamer;
		control.megaFollow = follow;
		CollideMe collide = df.gameObject.AddComponent<CollideMe>();
		if(gamer) {
			df.gameObject.AddComponent<AudioSource>();
			collide.contact1 = Clip("contact1");
			collide.contact2 = Clip("contact2");
			collide.contact3 = Clip("contact3");
			collide.contact4 = Clip("contact4");
			control.validBoost = Son("validBoost");
			control.particules = Objet("Particles", df, df.position);
			control.particules.SetActive(false);
			Objet("Blob shadow", df, df.position).AddComponent<BlobShadowController>();
			Objet("FollowMe", racine.transform, df.position);
		} else {
			racine.AddComponent<AI_competitor>();
		}
		return racine.transform;
	}

	static Transform Libellule (string nom, Transform parent, Vector3 position) {
		Transform df = Objet(nom, parent, position).transform;
		foreach(string partie in new[] {"Corps", "Tete", "Mesh_002", "Mesh_003", "wing_right1", "wing_right2", "wing_right004", "wing_right005"}) {
			Rendu(Objet(partie, df, position), partie);
		}
		return df;
	}

	// An obstacle: its collider beside a Tronc child that renders it.
	static void Arbre (float x, float z) {
		GameObject arbre = Objet("Tree", null, new Vector3(x, 0, z));
		Boite(Objet("Tree collider", arbre.transform, new Vector3(x, 2, z), new Vector3(1, 4, 1)), false);
		Rendu(Objet("Tronc", arbre.transform, new Vector3(x, 2, z), new Vector3(1, 4, 1)), "tronc");
	}

	static Race_init RaceInit (GameObject libellule) {
		Race_init init = Objet("Race_init", null, Vector3.zero).AddComponent<Race_init>();
		init.DragonFly_gamer = libellule;
		init.bark = Matiere("bark");
		init.trunk = Matiere("trunk");
		init.branches = Matiere("branches");
		init.leaves = Matiere("leaves");
		init.bark_texture = Image("bark");
		init.trunk_texture = Image("trunk");
		init.branches_texture = Image("branches");
		init.leaves_texture = Image("leaves");
		init.skybox = Matiere("skybox");
		init.skybox_texture = Image("sky");
		return init;
	}

	static Camera CameraPrincipale (Vector3 position) {
		GameObject cam = Objet("Main Camera", null, position);
		cam.tag = "MainCamera";
		return cam.AddComponent<Camera>();
	}

	// The GUI camera, at the origin, looking along z; the course and the models are out of its view.
	static Camera CameraGui () {
		return Objet("GUI Camera", null, Vector3.zero).AddComponent<Camera>();
	}

	static Transform Bouton (string nom, Camera gui, Vector3 position, float taille = 1.5f) {
		GameObject bouton = Objet(nom, gui.transform, position, new Vector3(taille, taille, 0.2f));
		Rendu(bouton, nom);
		Boite(bouton, false);
		return bouton.transform;
	}

	static Animator Chiffre (string nom) {
		GameObject chiffre = Objet(nom, null, Vector3.zero);
		chiffre.SetActive(false);
		return chiffre.AddComponent<Animator>();
	}

	static GameObject Popup<T> (string nom) where T : Popup, new() {
		GameObject popup = Objet(nom, null, Vector3.zero);
		popup.AddComponent<T>().texture_bouton_on = Image("bouton_on");
		foreach(string bouton in new[] {"yes background", "no background"}) {
			GUITexture t = Objet(bouton, popup.transform, new Vector3(bouton == "yes background" ? -0.15f : 0.15f, 0, 0)).AddComponent<GUITexture>();
			t.texture = Image("bouton_off");
			t.pixelInset = new Rect(-60, -25, 120, 50);
		}
		return popup;
	}

	static GameObject Objet (string nom, Transform parent, Vector3 position, Vector3? echelle = null) {
		GameObject objet = new GameObject(nom);
		objet.transform.parent = parent;
		objet.transform.position = position;
		objet.transform.localScale = echelle ?? Vector3.one;
		return objet;
	}

	static Renderer Rendu (GameObject objet, string nom) {
		Renderer rendu = objet.AddComponent<Renderer>();
		rendu.sharedMaterial = Matiere(nom);
		rendu.sharedMaterial.mainTexture = Image(nom);
		return rendu;
	}

	static Collider Boite (GameObject objet, bool trigger) {
		Collider boite = objet.AddComponent<Collider>();
		boite.isTrigger = trigger;
		return boite;
	}

	static Material Matiere (string nom) {
		Material m = new Material { name = nom };
		m.SetFloat("_alpha", 1f);
		return m;
	}

	static Texture2D Image (string nom) {
		return new Texture2D(1, 1) { name = nom };
	}

	static AudioClip Clip (string nom) {
		return new AudioClip { name = nom };
	}

	static AudioSource Son (string nom) {
		AudioSource son = Objet(nom, null, Vector3.zero).AddComponent<AudioSource>();
		son.clip = Clip(nom.ToLower());
		return son;
	}
}
