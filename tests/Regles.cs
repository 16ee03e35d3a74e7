/*
 * Drives the running game through the Jeu helper, which starts the game or a race, plays scripted
 * input and wait commands and returns their log output, and then checks the state left behind in
 * scene objects and static fields such as PRESETS and SlideShow.currentSlide. Each test starts
 * from a fresh launch or race before it reads or changes that state, because the static values
 * outlive the scene. Timing rests on the waits: values are read only after a wait has let the
 * game's scripts run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class Regles {

	/// <summary>
	/// Expected y offsets of the "_node2" texture on a thumbnail: playable, locked, or 0 for the
	/// third state seen in the rows below.
	/// </summary>
	const float jouable = 2f/3f, verrouillee = 1f/3f;

	// Level 1 built, its scripts not yet started.
	static void ChoixDeCourse () {
		Jeu.Lancer();
		Jeu.Jouer("key return", "wait 0.02");
	}

	/// <summary>
	/// Waits one 0.02 s step so the thumbnails can set their offsets, then returns one y offset per
	/// child, in child order.
	/// </summary>
	static float[] Rangees (GameObject diaporama) {
		Jeu.Jouer("wait 0.02");
		return Enumerable.Range(0, diaporama.transform.childCount)
			.Select(i => diaporama.transform.GetChild(i).renderer.material.GetTextureOffset("_node2").y).ToArray();
	}

	[Fact]
	public void Vignettes_jouables_ou_verrouillees () {
		ChoixDeCourse();
		// With no changes, the row is five playable thumbnails and a sixth at 0.
		Assert.Equal(new[] {jouable, jouable, jouable, jouable, jouable, 0}, Rangees(Jeu.Objet("SlideShow")));

		ChoixDeCourse();
		SlideShow slideshow = Object.FindObjectOfType<SlideShow>();
		// These fields are set before the one 0.02 s wait in Rangees, so the assertion pins that
		// freevers off with freenbr 3 gives four playable and two locked.
		slideshow.freevers = false;
		slideshow.freenbr = 3;
		Assert.Equal(new[] {jouable, jouable, jouable, jouable, verrouillee, verrouillee}, Rangees(slideshow.gameObject));

		// SlideOrigine takes its rule from PRESETS.
		foreach(bool gratuite in new[] {true, false}) {
			ChoixDeCourse();
			// The static PRESETS values must be set before the new SlideOrigine runs. With
			// unlockLevel 2, the free version gives one playable thumbnail and zeros, and the full
			// version gives three playable and three locked.
			PRESETS.freeVersion = gratuite;
			PRESETS.unlockLevel = 2;
			GameObject origine = new GameObject("Origine");
			origine.transform.parent = Jeu.Objet("GUI Camera").transform;
			origine.AddComponent<SlideOrigine>().vignettes.AddRange(slideshow.vignettes);
			Assert.Equal(gratuite ? new[] {jouable, 0, 0, 0, 0, 0} : new[] {jouable, jouable, jouable, verrouillee, verrouillee, verrouillee}, Rangees(origine));
		}
	}

	[Fact]
	public void La_vignette_courante_reste_dans_la_rangee_et_Play_grise_sur_une_verrouillee () {
		ChoixDeCourse();
		// Pressing left on the first slide keeps the index at 0.
		Jeu.Jouer("wait 0.1", "key left");
		Assert.Equal(0, SlideShow.currentSlide);
		Material play = Jeu.Objet("Play").renderer.material;
		// Seven presses are more than the five steps from slide 0 to slide 5, so the index must
		// stop at 5 and the RIGHT object must be gone.
		for(int i = 0; i < 7; i++) {
			Jeu.Jouer("key right", "wait 0.5");
		}
		Assert.Equal(5, SlideShow.currentSlide);
		Assert.Null(Jeu.Objet("RIGHT"));
		Assert.Equal(0.3f, play.GetFloat("_alpha"));
		Jeu.Jouer("key left", "wait 0.5");
		Assert.Equal(1f, play.GetFloat("_alpha"));
	}

	[Fact]
	public void Le_choix_de_libellule_fait_le_tour_dans_les_deux_sens () {
		Jeu.Lancer();
		// The choice wraps: left from 0 gives 6, right from 6 gives 0.
		Jeu.Jouer("key left");
		Assert.Equal(6, PRESETS.currentDF);
		Jeu.Jouer("key right");
		Assert.Equal(0, PRESETS.currentDF);
	}

	[Fact]
	public void La_version_gratuite_ne_joue_que_la_premiere_libellule () {
		Jeu.Lancer();
		// Set after launch, so only the later input sees it. Selecting the second dragonfly logs
		// the draw message and dims Play to 0.3, and tapping Play loads nothing: the level stays 0
		// and no "Water drop" line appears.
		PRESETS.freeVersion = true;
		Material play = Jeu.Objet("Play").renderer.material;
		Assert.Contains("[gui] draws available_in_fullgrame", Jeu.Jouer("key right", "wait 0.1"));
		Assert.Equal(0.3f, play.GetFloat("_alpha"));
		Assert.DoesNotContain("Water drop", Jeu.Jouer("tap Play", "wait 0.1"));
		Assert.Equal(0, Application.loadedLevel);
		Jeu.Jouer("key left", "wait 0.1");
		Assert.Equal(1f, play.GetFloat("_alpha"));
	}

	[Fact]
	public void Le_temps_est_tronque_a_deux_decimales () {
		// Truncates instead of rounding: 1.239 gives 1.23, not 1.24, and the negative case gives
		// -1.23, not -1.24.
		Assert.Equal(1.23f, GUI_race.Truncate(1.239f, 2));
		Assert.Equal(-1.23f, GUI_race.Truncate(-1.239f, 2));
	}

	[Fact]
	public void Pas_plus_de_boosts_que_nombreBoosts () {
		Jeu.Course();
		Jeu.Objet("Finish").transform.position = new Vector3(500, 0, 1000);
		string sortie = "";
		// Four presses 5.5 s apart against an expected count of 3 check that the fourth press is
		// refused in the log and in the counter.
		for(int i = 0; i < 4; i++) {
			sortie += Jeu.Jouer("key space", "wait 5.5");
		}
		Assert.Equal(3, Regex.Matches(sortie, "validBoost plays").Count);
		Assert.Equal(3, Jeu.Joueur().GetNumBoostConsommes());
	}

	[Fact]
	public void Les_boosts_d_un_concurrent_sont_espaces () {
		Jeu.Course();
		Jeu.Objet("Finish").transform.position = new Vector3(500, 0, 1000);
		DragonFlyControl ia = Jeu.Objet("IA 1").transform.GetComponentInChildren<DragonFlyControl>();
		List<float> debuts = new List<float>();
		// Polls every 0.02 s for at most 2000 steps (40 s) and records tBoost each time the
		// consumed count rises.
		for(int i = 0; i < 2000 && ia.GetNumBoostConsommes() < 3; i++) {
			Jeu.Jouer("wait 0.02");
			if(ia.GetNumBoostConsommes() > debuts.Count) {
				debuts.Add(ia.tBoost);
			}
		}
		Assert.Equal(3, debuts.Count);
		AI_competitor ai = Jeu.Objet("IA 1").GetComponent<AI_competitor>();
		// Compares each start with the one before it. For example, starts at 2, 9 and 16 pass with
		// a duration of 3 and an interval of 4.
		Assert.All(debuts.Skip(1).Zip(debuts, (b, a) => b - a), ecart => Assert.True(ecart >= ia.dureeBoost + ai.minimumTimeBoostInterval));
	}

	[Fact]
	public void Un_concurrent_ralentit_sans_disparaitre_et_ne_finit_pas_la_course () {
		Jeu.Course();
		Jeu.Jouer("wait 1");
		Transform ia = Jeu.Objet("IA 1").transform;
		// Moving the competitor onto the player causes a collision. One step later, both must be
		// below speed 0.5 and still have their colliders enabled.
		ia.position = Jeu.Objet("Joueur").transform.position;
		Jeu.Jouer("wait 0.02");
		Assert.All(new[] {ia.GetChild(0), Jeu.Joueur().transform}, df => {
			Assert.True(df.GetComponent<DragonFlyControl>().speed < 0.5f);
			Assert.True(df.collider.enabled);
		});
		Transform arrivee = Jeu.Objet("Finish").transform;
		// Finish is reshaped and placed on IA 3's dragonfly, yet LEFT must still exist 0.1 s
		// later.
		arrivee.localScale = new Vector3(1, 3, 0.5f);
		arrivee.position = Jeu.Objet("IA 3").transform.GetChild(0).position;
		Jeu.Jouer("wait 0.1");
		Assert.NotNull(Jeu.Objet("LEFT"));
	}

	[Fact]
	public void Un_obstacle_revient_quand_un_second_est_touche_avant_trois_secondes () {
		Jeu.Course(2);
		foreach(AI_competitor ia in Object.FindObjectsOfType<AI_competitor>()) {
			// Competitors are disabled so that only the player can hit the trees.
			ia.gameObject.SetActive(false);
		}
		Collider[] arbres = Object.FindObjectsOfType<Collider>().Where(c => c.name == "Tree collider").ToArray();
		// Waits up to 12 s for the first hit, then boosts and steers right to hit the second tree
		// within 2.4 s. After 4 s, both colliders must be back and the first trunk's alpha must be
		// above 0.9.
		Jeu.Attendre(() => !arbres[0].enabled, 12);
		Jeu.Jouer("key space", "wait 0.5", "hold right", "wait 0.16", "release right");
		Jeu.Attendre(() => !arbres[1].enabled, 2.4f);
		Jeu.Jouer("wait 4");
		Assert.All(arbres, c => Assert.True(c.enabled));
		Assert.True(arbres[0].transform.parent.FindChild("Tronc").renderer.material.GetFloat("_alpha") > 0.9f);
	}

	[Fact]
	public void Les_effets_s_eteignent_sous_la_qualite_Good () {
		Jeu.Course();
		GameObject camera = Camera.main.gameObject;
		Behaviour[] effets = {camera.GetComponent<Generate2DReflection>(), camera.GetComponent<GlowEffectThreshold>(),
			camera.GetComponent<MotionBlurEdge>(), camera.GetComponent<ColorCorrectionEffect>()};
		// Each quality change gets one 0.02 s step before the four effects are checked.
		QualitySettings.currentLevel = QualityLevel.Simple;
		Jeu.Jouer("wait 0.02");
		Assert.All(effets, e => Assert.False(e.enabled));
		QualitySettings.currentLevel = QualityLevel.Good;
		Jeu.Jouer("wait 0.02");
		Assert.All(effets, e => Assert.True(e.enabled));
	}

	// Each answer of the end popup and of the pause popup leads where it says.
	[Theory]
	[InlineData("Popup", "tap no background", 0, true)]
	[InlineData("Popup", "click yes background", 2, true)]
	[InlineData("Popup", "key left", 0, false)]
	[InlineData("Popup", "hold return", 0, false)]
	[InlineData("Popup", "key right", 2, false)]
	[InlineData("Popup Pause", "tap yes background", 0, true)]
	public void Les_reponses_des_popups (string popup, string reponse, int niveau, bool parLeChargement) {
		Jeu.Course();
		if(popup == "Popup") {
			Jeu.Jouer("key space");
			// The end popup appears only when the race finishes, so the test waits up to 60 s for
			// it. Return opens the pause popup instead.
			Jeu.Attendre(() => Jeu.Objet("Popup(Clone)") != null, 60);
		} else {
			Jeu.Jouer("key return", "wait 0.1");
		}
		string sortie = Jeu.Jouer(reponse, "wait 0.1");
		Assert.Equal(niveau, Application.loadedLevel);
		// Mouse and touch answers must log "== level 8". Keyboard answers must not, even when they
		// land on level 2.
		Assert.Equal(parLeChargement, sortie.Contains("== level 8"));
	}
}
