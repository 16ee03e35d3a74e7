/*
 * Plays each job of the game from start to end. Each test launches through Jeu with fresh saved
 * preferences and reset statics, sends host commands (keys, taps, clicks and waits), then checks
 * levels, objects, materials, timers and the printed sound and level lines. All tests share the
 * engine's static state and the PlayerPrefs.txt file of the working directory, so the assembly
 * attribute in Jeu.cs stops them from running side by side. Jeu.Course brings a test to the start
 * of a race, at level slide plus two, with the countdown over.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test a job of the game, played through the game host.
public class Jobs {

	[Fact]
	public void Lancement () {
		// Preferences go in as key=value lines, which PlayerPrefs splits on the equals sign. race6
		// is not among them and GetInt gives 0 for a missing key, so the 1000 read later shows
		// that the launch stored it.
		Jeu.Lancer("currentDF=3\ncurrentRace=4\nunlockLevel=2");
		// Set after GameHost.Start and before any frame, so the last two checks show that the
		// first frame turns play and sound back on.
		Time.timeScale = 0;
		AudioListener.pause = true;
		Jeu.Jouer("wait 0.02");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(new[] {3, 4, 2}, new[] {PRESETS.currentDF, PRESETS.currentRace, PRESETS.unlockLevel});
		Assert.Equal(1000, PlayerPrefs.GetInt("race6"));
		Assert.Equal(new[] {"bodyNormal copy", "eye-texture_red", "blur_wing_blue", "dragonfly_wing_blue"},
			new[] {Jeu.Texture("Corps"), Jeu.Texture("Tete"), Jeu.Texture("wing_right004"), Jeu.Texture("Mesh_003")});
		Race_init init = Object.FindObjectOfType<Race_init>();
		Assert.Equal("bark", init.bark.mainTexture.name);
		Assert.Equal("sky", RenderSettings.skybox.GetTexture("_Tex").name);
		Assert.Equal(init.ambient_color, RenderSettings.ambientLight);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void Choisir_une_libellule () {
		Jeu.Lancer();
		// The model must leave this place while its texture changes and come back within three
		// seconds.
		Transform modele = Jeu.Objet("DragonFly").transform;
		Vector3 place = modele.position;
		Assert.Contains("[sound] Woosh", Jeu.Jouer("key right"));
		Assert.Equal(1, PRESETS.currentDF);
		Jeu.Attendre(() => Jeu.Texture("Corps") == "body_blue", 3);
		Assert.NotEqual(place, modele.position);
		Jeu.Attendre(() => modele.position == place, 3);
		Assert.Contains("currentDF=1", File.ReadAllText("PlayerPrefs.txt"));
		// Restarting without Jeu.Lancer keeps the PlayerPrefs.txt that the game wrote, so
		// currentDF 1 and the blue body must come back from that file.
		GameHost.Start();
		Jeu.Jouer("wait 0.02");
		Assert.Equal(1, PRESETS.currentDF);
		Assert.Equal("body_blue", Jeu.Texture("Corps"));
		Assert.Contains("[sound] Woosh", Jeu.Jouer("click RIGHT"));
		Assert.Equal(2, PRESETS.currentDF);
	}

	[Fact]
	public void Jouer () {
		Jeu.Lancer();
		Jeu.Jouer("wait 0.5");
		Material bouton = Jeu.Objet("Play").renderer.material;
		Assert.Contains("[sound] Water drop", Jeu.Jouer("tap Play"));
		Assert.Equal(0.5f, bouton.GetTextureOffset("_node2").y);
		// Levels load at the end of a frame, so one short wait is enough to reach level 1.
		Jeu.Jouer("wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
		// The zero set by Jeu.Lancer must have been replaced by a pose, and level 1's main camera
		// then takes that pose.
		Assert.NotEqual(Vector3.zero, PRESETS.camera_transform_position);
		Assert.Equal(PRESETS.camera_transform_position, Camera.main.transform.position);
		Assert.True(PRESETS.camera_transform_rotation == Camera.main.transform.rotation);
		Jeu.Lancer();
		Assert.Contains("[sound] Water drop", Jeu.Jouer("wait 0.5", "click Play", "wait 0.02"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Choisir_une_course () {
		Jeu.Lancer();
		Jeu.Jouer("key return", "wait 0.5");
		Camera gui = Jeu.Objet("GUI Camera").GetComponent<Camera>();
		// Screen x of slide 1. After each move, the slide now shown must stand there within half a
		// pixel.
		float place = gui.WorldToScreenPoint(Jeu.Objet("slide 1").transform.position).x;
		// The first slide has no left arrow, and Find gives null when no active object has that
		// name.
		Assert.Null(Jeu.Objet("LEFT"));
		Jeu.Jouer("key right", "wait 3");
		Assert.Equal(1, SlideShow.currentSlide);
		Assert.Equal(place, gui.WorldToScreenPoint(Jeu.Objet("slide 2").transform.position).x, 0.5f);
		Jeu.Jouer("tap LEFT", "wait 3");
		Assert.Equal(0, SlideShow.currentSlide);
		Assert.Equal(place, gui.WorldToScreenPoint(Jeu.Objet("slide 1").transform.position).x, 0.5f);
		Jeu.Jouer("click RIGHT", "wait 0.02");
		Assert.Equal(1, SlideShow.currentSlide);
		Jeu.Jouer("tap BACK", "wait 0.02");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Lancer_une_course () {
		Jeu.Lancer();
		Jeu.Jouer("key return", "wait 0.1", "key right", "wait 0.5");
		string sortie = Jeu.Jouer("tap Play", "wait 0.1");
		// Slide 1 passes through loading level 8 and ends on level 3, the slide plus two, as
		// Jeu.Course expects.
		Assert.Contains("== level 8 \"Loading\" ==\n== level 3", sortie);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, PRESETS.currentRace);
	}

	[Fact]
	public void Compte_a_rebours () {
		Jeu.Lancer();
		Jeu.Jouer("key return", "wait 0.1", "key return", "wait 0.1");
		// Three Dong strikes in 3.5 s and no Ding, and the player stays still. The Ding comes
		// within 0.6 s more, which Jeu.Course's wait of 4.1 s covers.
		string sortie = Jeu.Jouer("wait 3.5");
		Assert.Equal(3, Regex.Matches(sortie, "Dong plays").Count);
		Assert.DoesNotContain("Ding", sortie);
		Assert.Equal(0, Jeu.Joueur().speed);
		Assert.Contains("Ding plays", Jeu.Jouer("wait 0.6"));
		Assert.True(Object.FindObjectOfType<GUI_race>().race_started);
		Assert.All(Object.FindObjectsOfType<DragonFlyControl>(), df => Assert.True(df.speed > 0));
	}

	[Fact]
	public void Voler () {
		Jeu.Course();
		Jeu.Jouer("wait 1");
		DragonFlyControl df = Jeu.Joueur();
		Transform racine = Jeu.Objet("Joueur").transform;
		Assert.Equal(df.min_speed, df.speed, 3);
		Assert.True(racine.position.z > 1);
		// A mouse click on an arrow turns while it is down, and no longer once it is up.
		Jeu.Jouer("click LEFT", "wait 1");
		Assert.InRange(racine.GetComponent<MegaShapeFollow>().rotate.z, 0.001f, 5);
		// Holding the key for a second turns far more than the brief click, past 10.
		Jeu.Jouer("hold left", "wait 1", "release left", "wait 0.5");
		Assert.True(racine.GetComponent<MegaShapeFollow>().rotate.z > 10);
		Assert.True(racine.position.x < 499);
		Assert.False(df.transform.localRotation == Quaternion.identity);
		// The camera follows from 0.5 to 1.5 units away. A dot product above 0.99 keeps the player
		// within about 8.1 degrees of the camera's forward axis, since arccos 0.99 is about 8.1
		// degrees.
		Vector3 vers = df.transform.position - Camera.main.transform.position;
		Assert.InRange(vers.magnitude, 0.5f, 1.5f);
		Assert.True(Vector3.Dot(vers.normalized, Camera.main.transform.forward) > 0.99f);
	}

	[Fact]
	public void Boost () {
		Jeu.Course();
		Jeu.Jouer("wait 0.5");
		DragonFlyControl df = Jeu.Joueur();
		PositionInFOV camera = Camera.main.GetComponent<PositionInFOV>();
		// The camera's gap before the boost, which the boost must widen by more than 0.3.
		float distance = (Camera.main.transform.position - df.transform.position).magnitude;
		Assert.Contains("[sound] validBoost", Jeu.Jouer("key space", "wait 1.5"));
		Assert.True(df.speed > 2*df.min_speed);
		Assert.True(df.particules.activeSelf);
		Assert.True((Camera.main.transform.position - df.transform.position).magnitude > distance + 0.3f);
		Assert.InRange(Jeu.Objet("boost0").renderer.material.GetFloat("_mask"), 0.6f, 0.8f);
		Assert.True(Jeu.Objet("LEFT").renderer.material.GetColor("_EmisColor").g < 0.5f);
		Jeu.Jouer("wait 4");
		// Four seconds later the used boost0 is gone, boost1 remains and the particles are off.
		Assert.Null(Jeu.Objet("boost0"));
		Assert.NotNull(Jeu.Objet("boost1"));
		Assert.False(df.particules.activeSelf);
		float recul = camera.depth_adjustment;
		Jeu.Jouer("wait 2");
		Assert.True(camera.depth_adjustment > recul);
	}

	[Fact]
	public void Collisions () {
		Jeu.Course(2);
		DragonFlyControl df = Jeu.Joueur();
		// In slide 2's race the player first rises above local y 0.7, then within 2.2 s settles
		// near 0.3.
		Jeu.Attendre(() => df.transform.localPosition.y > 0.7f, 8);
		Jeu.Jouer("wait 2.2");
		Assert.InRange(df.transform.localPosition.y, 0.28f, 0.32f);
		// Single throws unless exactly one tree collider stands at x 500.
		Collider arbre = Object.FindObjectsOfType<Collider>().Single(c => c.name == "Tree collider" && c.transform.position.x == 500);
		Material tronc = arbre.transform.parent.FindChild("Tronc").renderer.material;
		// Speed falling below 1 marks the hit, which prints the contact sound and disables that
		// tree's collider.
		string sortie = Jeu.Attendre(() => df.speed < 1, 8);
		Assert.Contains("[sound] DragonFly plays contact", sortie);
		Assert.False(arbre.enabled);
		Jeu.Jouer("wait 1");
		// Speed is back to min_speed and the trunk has faded. Three seconds later the collider is
		// back and the trunk is above _alpha 0.9.
		Assert.Equal(df.min_speed, df.speed, 3);
		Assert.True(tronc.GetFloat("_alpha") < 0.5f);
		Jeu.Jouer("wait 3");
		Assert.True(arbre.enabled);
		Assert.True(tronc.GetFloat("_alpha") > 0.9f);
	}

	[Fact]
	public void Concurrents () {
		Jeu.Course();
		string sortie = Jeu.Jouer("wait 10");
		// The tree at (504, 20) stands to the left of IA 3's way: it turns right.
		Assert.True(Jeu.Objet("IA 3").GetComponent<MegaShapeFollow>().rotate.z < 0);
		Assert.Contains("BOOST AI", sortie);
	}

	[Fact]
	public void Affichage () {
		Jeu.Course();
		Jeu.Jouer("key space", "wait 2");
		// Two seconds after one boost the player is first of four, and three of the four boost
		// objects remain.
		Assert.Equal("1/4", Jeu.Objet("Position").GetComponent<GUIText>().text);
		Assert.Matches(@"^\d+(\.\d{1,2})?$", Jeu.Objet("Time").GetComponent<GUIText>().text);
		Assert.Equal(3, Enumerable.Range(0, 4).Count(i => Jeu.Objet("boost" + i) != null));
	}

	[Fact]
	public void Pause () {
		Jeu.Course();
		// Return during the race opens a cloned pause popup, stops time and pauses sound, and the
		// left key undoes all three.
		Jeu.Jouer("key return", "wait 0.1");
		Assert.NotNull(Jeu.Objet("Popup Pause(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Jeu.Jouer("key left", "wait 0.1");
		Assert.Null(Jeu.Objet("Popup Pause(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		// Tap and mouse click must each open the popup through PAUSE and close it through no
		// background.
		Jeu.Jouer("tap PAUSE", "wait 0.1", "tap no background", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Jeu.Jouer("click PAUSE", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Jeu.Jouer("click no background", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Jeu.Jouer("key return", "wait 0.1", "key right", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Fin_de_course () {
		Jeu.Course();
		string sortie = Jeu.Jouer("key space") + Jeu.Attendre(() => Jeu.Objet("Popup(Clone)") != null, 60);
		Assert.Contains("RACE ENDED", sortie);
		Assert.Contains("Leaderboard shown", sortie);
		// At the end the arrows and the AI racers are gone and the black overlay is fully opaque.
		Assert.Null(Jeu.Objet("LEFT"));
		Assert.Null(Jeu.Objet("IA 1"));
		Assert.Equal(1, Jeu.Objet("Black").GetComponent<GUITexture>().color.a);
		// Yes goes through loading level 8 back to level 2, the race that Jeu.Course opened.
		Assert.Contains("== level 8 \"Loading\" ==\n== level 2", Jeu.Jouer("tap yes background", "wait 0.1"));
	}

	[Fact]
	public void Decor () {
		Jeu.Lancer();
		Transform camera = Camera.main.transform, modele = Jeu.Objet("DragonFly").transform;
		Vector3 pose = camera.position;
		Jeu.Jouer("wait 0.5");
		Assert.NotEqual(pose, camera.position);
		// The menu camera moves in its first half second but keeps its distance to the model, to
		// three decimals.
		Assert.Equal((pose - modele.position).magnitude, (camera.position - modele.position).magnitude, 3);

		Jeu.Course();
		Transform ombre = Jeu.Objet("Blob shadow").transform, tornade = Jeu.Objet("Tornado").transform;
		Quaternion tour = tornade.rotation;
		Renderer fleurs = Jeu.Objet("Fleurs").renderer;
		// The flowers' renderer must turn off within 6 s and on again within 2 s more.
		Jeu.Attendre(() => !fleurs.enabled, 6);
		Jeu.Attendre(() => fleurs.enabled, 2);
		Assert.Equal(ombre.parent.position + Vector3.up*8.246965f, ombre.position);
		Assert.Equal(-Vector3.up, ombre.forward);
		Assert.False(tour == tornade.rotation);
		Assert.Equal(3000, Jeu.Objet("Water").renderer.material.renderQueue);
		// The drops span the view one unit away: 2 · tan 30° · 16/9 ≈ 2 · 0.577 · 1.778 ≈ 2.053,
		// for a 60 degree field of view on the 1280 by 720 screen.
		Assert.Equal(2*Mathf.Tan(30*Mathf.Deg2Rad)*16/9f, Jeu.Objet("ScreenDrops").transform.localScale.x, 3);
	}
}
