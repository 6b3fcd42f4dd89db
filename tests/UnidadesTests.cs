/*
 * Drives real phases with units and traps. Juego.Fase resets the game, loads a phase and waits 3.3
 * s past its banner, and Poner clicks a unit button and then a tile. Hasta steps the game 0.03 s
 * at a time until a condition holds and fails the test if it does not within its limit. Todas and
 * Una find active scene objects by name and return their Base_Criaturas, while Dibujo and Dibujos
 * read which sprite a unit shows. References held across waits compare equal to null under
 * UnityEngine's object equality once the object is destroyed, and tests use this to see a unit go.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Units and traps in battle, in real phases: orcs placed as a player does (unit button, then
/// tile), enemies from the phase's layout PNG.
/// </summary>
public class UnidadesTests {
	static string Poner(string unidad, string baldosa) {
		// Tiles are named by column, then lane: Baldosa5,2 is column 5 on lane 2, as the lancer
		// placed on "Baldosa5," plus the soldier's Fila shows.
		return Juego.Comando("click Boton " + unidad) + Juego.Comando("click " + baldosa);
	}

	// Runs the game a frame at a time until the condition holds; what it printed meanwhile.
	static string Hasta(System.Func<bool> condicion, float segundos) {
		string impreso = "";
		// The limit is the frame count times EngineHost.FrameTime, while each step waits 0.03 s.
		// The condition is checked before each step, so one that already holds runs no frame.
		for(int i = 0; i * EngineHost.FrameTime < segundos && !condicion(); i++) {
			impreso += Juego.Comando("wait 0.03") + "\n";
		}
		// Checking again after the loop turns a timeout into a failed assertion that names the
		// limit.
		Assert.True(condicion(), "not within " + segundos + " s");
		return impreso;
	}

	static List<Base_Criaturas> Todas(string nombre) {
		List<Base_Criaturas> lista = new List<Base_Criaturas>();
		foreach(GameObject objeto in EngineHost.SceneObjects()) {
			// Inactive objects are skipped, so hidden copies with the same name do not count.
			if(objeto.name == nombre && objeto.active) lista.Add(objeto.GetComponent<Base_Criaturas>());
		}
		return lista;
	}

	static Base_Criaturas Una(string nombre) {
		List<Base_Criaturas> lista = Todas(nombre);
		// Null when none is active; otherwise the first in scene order.
		return lista.Count > 0 ? lista[0] : null;
	}

	// The texture of the sprite a unit shows now.
	static string Dibujo(Base_Criaturas unidad) {
		foreach(Transform hijo in unidad.transform) {
			// Takes the first active child with a renderer, other than the shadow. This relies on
			// only one pose child being active at a time.
			if(hijo.gameObject.active && hijo.name != "Sombra" && hijo.GetComponent<Renderer>() != null) {
				return hijo.GetComponent<Renderer>().sharedMaterial.mainTexture.name;
			}
		}
		return null;
	}

	[Fact]
	public void MeleeBlowsLandOnEventFramesAndTheBeatenUnitDiesAndGoes() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("Guerrero", "Baldosa5,2");
		Base_Criaturas orco = Una("Guerrero");
		// Waits for the orc to engage, then takes the soldier it fights from its melee component.
		Hasta(() => orco.estado == Estados.ATACANDO, 30);
		Base_Criaturas soldado = orco.GetComponent<Ataque_CuerpoaCuerpo>().Defensor;
		SpriteAnimation golpe = orco.transform.Find("UnidadAtaque").GetComponent<SpriteAnimation>();
		// Steps one frame at a time. Every drop in the soldier's life must be exactly 3 and must
		// happen while the attack sprite is on frame 2, tying the damage to that frame.
		while(soldado.info.Vida > 0) {
			int antes = soldado.info.Vida;
			Juego.Comando("wait 0.03");
			if(soldado.info.Vida != antes) {
				Assert.Equal(antes - 3, soldado.info.Vida);
				Assert.Equal(2, golpe.frame);
			}
		}
		Assert.Contains("texture Soldado muriendo", Juego.Comando("look"));
		Hasta(() => soldado == null, 2);
		// Meat starts at 60 and a warrior costs 20 (60 falls to 40 when one is placed), so
		// reaching at least 50 means the kill paid 10 or more.
		Assert.True(Control_Marcador.getPuntuacionCarne() >= 40 + 10);
		Assert.Equal(Estados.NORMAL, orco.estado);
		Assert.Equal("Guerrero normal", Dibujo(orco));
		// the next soldiers beat it in the end, and the last walks on
		Hasta(() => orco.estado == Estados.MUERTO, 60);
		Assert.Equal("Guerrero muriendo", Dibujo(orco));
		Hasta(() => orco == null, 2);
		soldado = Una("Enemigo Soldado");
		float x = soldado.transform.position.x;
		Juego.Comando("wait 1");
		// The next soldier walks 200 units toward lower x in one second, compared after rounding
		// to whole units.
		Assert.Equal(x - 200, soldado.transform.position.x, 0);
	}

	// The sprites a unit shows one after another while the game runs, repeats left out.
	static List<string> Dibujos(Base_Criaturas unidad, float segundos) {
		List<string> dibujos = new List<string>();
		for(int i = 0; i * EngineHost.FrameTime < segundos && unidad != null; i++) {
			string dibujo = Dibujo(unidad);
			// A pose is recorded only when it differs from the last, so a pose held for many
			// frames appears once. The loop stops early if the unit is destroyed.
			if(dibujos.Count == 0 || dibujos[dibujos.Count - 1] != dibujo) dibujos.Add(dibujo);
			Juego.Comando("wait 0.03");
		}
		return dibujos;
	}

	[Fact]
	public void AnArcherShootsAnEnemyInItsLaneWithArrowsThatArcAndHurtOnlyEnemies() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("ArqueroOrco", "Baldosa4,2");
		Poner("Guerrero", "Baldosa6,2");
		Base_Criaturas orco = Una("Guerrero");
		Hasta(() => GameObject.Find("ProyectilArqueroOrco") != null, 30);
		Base_Criaturas soldado = Una("Enemigo Soldado");
		Assert.Equal(2, soldado.Fila);
		Assert.True(soldado.transform.position.x < 3900);
		Transform flecha = GameObject.Find("ProyectilArqueroOrco").transform;
		float x = flecha.position.x, y = flecha.GetChild(0).position.y, alto = y;
		// The arrow's root must only move forward in x while its first child carries the height.
		// The child's peak must rise more than 300 above where it started.
		while(flecha != null) {
			Assert.True(flecha.position.x >= x);
			alto = System.Math.Max(alto, flecha.GetChild(0).position.y);
			Juego.Comando("wait 0.03");
		}
		Assert.True(alto > y + 300);
		// One arrow takes 2 of the soldier's 10 life. The warrior on column 6 stands between the
		// column 4 archer and the soldier, yet keeps its 15 life.
		Assert.Equal(10 - 2, soldado.info.Vida);
		Assert.Equal(15, orco.info.Vida);
		Assert.True(soldado.transform.position.x > orco.transform.position.x);
	}

	[Fact]
	public void ATowerFiresItsBurstOfThreeAndThenRests() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("Torre", "Baldosa5,2");
		Base_Criaturas torre = Una("Torre");
		Hasta(() => torre.estado == Estados.ATACANDO, 30);
		List<string> vuelta = new List<string> { "Torre desplegando", "Torre atacando", "Torre replegando" };
		List<string> esperado = new List<string>();
		// Three deploy, attack and retract cycles, then the normal pose. Dibujos drops repeats, so
		// any extra pose or cycle within 6 s breaks the equality.
		for(int i = 0; i < 3; i++) esperado.AddRange(vuelta);
		esperado.Add("Torre normal");
		Assert.Equal(esperado, Dibujos(torre, 6));
	}

	[Fact]
	public void ACatapultDeploysBeforeEachShot() {
		Juego.Fase("Fase_1_6", "3.3");
		Poner("Guerrero", "Baldosa2,2");
		Hasta(() => Una("Enemigo Catapulta") != null, 10);
		List<string> dibujos = Dibujos(Una("Enemigo Catapulta"), 20);
		int disparos = 0;
		for(int i = 0; i < dibujos.Count; i++) {
			// Each attacking pose must follow a deploying pose directly, and at least three shots
			// must appear within 20 s.
			if(dibujos[i] == "Catapulta atacando") {
				Assert.Equal("Catapulta desplegando", dibujos[i - 1]);
				disparos++;
			}
		}
		Assert.True(disparos >= 3);
	}

	[Fact]
	public void AShamansBoltShowsSoundsAndHurtsEveryEnemyAheadInItsLane() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("Chaman", "Baldosa5,2");
		GameObject rayo = Una("Chaman").transform.Find("Rayo").gameObject;
		string impreso = Hasta(() => Todas("Enemigo Soldado").Count == 2 && rayo.active, 40);
		// Each step's output ends with the status line, which starts with scene. Cutting at the
		// last one leaves the final step's printed lines, and the last of these must be the
		// shaman's attack sound.
		Assert.EndsWith("sound: ataque Chaman", impreso.Substring(0, impreso.LastIndexOf("\nscene")).TrimEnd());
		Assert.Contains("Rayo at", Juego.Comando("look"));
		List<Base_Criaturas> soldados = Todas("Enemigo Soldado");
		int vida0 = soldados[0].info.Vida, vida1 = soldados[1].info.Vida;
		// Both soldiers lose 4 in the same step, so the bolt hits every enemy ahead in the lane,
		// not just the first.
		Hasta(() => soldados[0].info.Vida != vida0, 1);
		Assert.Equal(vida0 - 4, soldados[0].info.Vida);
		Assert.Equal(vida1 - 4, soldados[1].info.Vida);
	}

	[Fact]
	public void ALancerWalksAndDiesWithTheFirstEnemyItTouches() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("Lancero", "Baldosa0,2");
		Base_Criaturas lancero = Una("Lancero");
		float x = lancero.transform.position.x;
		Juego.Comando("wait 1");
		// The lancer walks 250 units toward higher x in one second.
		Assert.Equal(x + 250, lancero.transform.position.x, 0);
		// The lancer and the first soldier both reach 0 life and are both removed within 2 s,
		// while another soldier is still on the field.
		Hasta(() => lancero.info.Vida == 0, 30);
		Base_Criaturas soldado = Una("Enemigo Soldado");
		Assert.Equal(0, soldado.info.Vida);
		Hasta(() => lancero == null && soldado == null, 2);
		Assert.NotNull(Una("Enemigo Soldado"));
	}

	[Fact]
	public void ALancerPlacedOnTheTileOfAnEnemyDiesWithItThere() {
		Juego.Fase("Fase_1_2", "3.3");
		System.IO.StringWriter errores = new System.IO.StringWriter();
		// Error output is captured so the test can check that placing onto an occupied tile writes
		// nothing there.
		System.Console.SetError(errores);
		Hasta(() => Una("Enemigo Soldado") != null, 10);
		Base_Criaturas soldado = Una("Enemigo Soldado");
		// Waits until the soldier's x is below BALDOSA_X0 plus five tile widths plus 50.
		Hasta(() => soldado.transform.position.x < EscenaFase.BALDOSA_X0 + 5 * EscenaFase.BALDOSA_ANCHO + 50, 30);
		Poner("Lancero", "Baldosa5," + soldado.Fila);
		Assert.Equal(0, Una("Lancero").info.Vida);
		Assert.Equal(0, soldado.info.Vida);
		Assert.Equal("", errores.ToString());
	}

	[Fact]
	public void AnArcherOnTheFirstColumnShootsTheSoldierComingDownItsLane() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("ArqueroOrco", "Baldosa0,2");
		Hasta(() => Una("Enemigo Soldado") != null, 10);
		Base_Criaturas soldado = Una("Enemigo Soldado");
		// Passes once the soldier drops below its starting 10 life within 40 s; Hasta asserts
		// this.
		Hasta(() => soldado.info.Vida < 10, 40);
	}

	[Fact]
	public void AnEnemyLancerThatMayStopStopsNowAndThenAndWalksOn() {
		Juego.Fase("Fase_1_4", "3.3");
		Hasta(() => Una("Enemigo Lancero") != null && Una("Enemigo Lancero").estado == Estados.ATACANDO, 40);
		Base_Criaturas lancero = Una("Enemigo Lancero");
		float x = lancero.transform.position.x;
		Assert.Equal("Lancero atacando", Dibujo(lancero));
		// The enemy lancer holds its x while attacking, then, back to normal, walks 250 units
		// toward lower x per second.
		Hasta(() => lancero.estado == Estados.NORMAL, 3);
		Assert.Equal(x, lancero.transform.position.x);
		Juego.Comando("wait 1");
		Assert.Equal(x - 250, lancero.transform.position.x, 0);
	}

	[Fact]
	public void ABrakingUnitSlowsToAStopAndDeploys() {
		Juego.Fase("Fase_1_6", "3.3");
		Hasta(() => Una("Enemigo Catapulta") != null, 10);
		Base_Criaturas catapulta = Una("Enemigo Catapulta");
		float velocidad = catapulta.info.velocidad;
		Assert.True(velocidad > 0);
		// Until it stops, the catapult's speed must fall strictly in every frame, so it brakes
		// gradually rather than all at once.
		while(catapulta.info.velocidad > 0) {
			Juego.Comando("wait 0.03");
			Assert.True(catapulta.info.velocidad < velocidad);
			velocidad = catapulta.info.velocidad;
		}
		// Once stopped, it stays put for 2 s in the deploying pose.
		float x = catapulta.transform.position.x;
		Juego.Comando("wait 2");
		Assert.Equal(x, catapulta.transform.position.x);
		Assert.Equal("Catapulta desplegando", Dibujo(catapulta));
	}

	[Fact]
	public void AZigzaggingUnitChangesLaneNowAndThenKeepingTheLaneCounts() {
		Juego.Fase("Fase_1_5", "3.3");
		Hasta(() => Una("Enemigo Explorador") != null, 10);
		Base_Criaturas explorador = Una("Enemigo Explorador");
		int fila = explorador.Fila;
		Hasta(() => explorador.Fila != fila, 30);
		// After the lane index changes, waits for the lane change to finish. The move must be
		// exactly one lane, and y must lie within 10 of that lane's row, PosIniY minus
		// DesplazamientoY times the lane.
		Hasta(() => !explorador.GetComponent<Movimiento>().siCambiandoFila(), 6);
		Assert.Equal(1, System.Math.Abs(explorador.Fila - fila));
		Assert.InRange(explorador.transform.position.y - (Creacion_Mundo.PosIniY - Creacion_Mundo.DesplazamientoY * explorador.Fila), -10, 10);
		// Counts the enemies in the enemy container that are not dead, per lane, and compares them
		// with Generacion_Soldados' per-lane counts. The unit's count must therefore follow it to
		// its new lane, and the array equality also requires six entries there.
		int[] porFila = new int[6];
		foreach(Transform enemigo in Control_Juego.ConjuntoEnemigos.transform) {
			if(enemigo.GetComponent<Base_Criaturas>().estado != Estados.MUERTO) porFila[enemigo.GetComponent<Base_Criaturas>().Fila]++;
		}
		Assert.Equal(porFila, Generacion_Soldados.numEnemigosPorFila);
	}

	[Fact]
	public void AWallUnitTouchingAnOrcBacksOffAndStops() {
		Juego.Fase("Fase_1_7", "3.3");
		Poner("Guerrero", "Baldosa7,0");
		Base_Criaturas orco = Una("Guerrero");
		Hasta(() => orco.estado == Estados.ATACANDO, 20);
		Base_Criaturas muro = Una("Enemigo Muro");
		// Once the orc engages, the wall's speed is negative while its x grows, so it backs off.
		// It then halts at speed 0 and stays deployed.
		Assert.True(muro.info.velocidad < 0);
		float x = muro.transform.position.x;
		Hasta(() => muro.info.velocidad == 0, 3);
		Assert.True(muro.transform.position.x > x);
		x = muro.transform.position.x;
		Juego.Comando("wait 1");
		Assert.Equal(x, muro.transform.position.x);
		Assert.Equal("Muro desplegado", Dibujo(muro));
	}

	[Fact]
	public void AMagesChangeLastsWhileAUnitOfItsKindTouchesIt() {
		Juego.Fase("Fase_1_8", "3.3");
		Hasta(() => Todas("Enemigo Soldado").Exists(s => s.Fila == 0), 20);
		Base_Criaturas soldado = Todas("Enemigo Soldado").Find(s => s.Fila == 0);
		Base_Criaturas mago = Todas("Enemigo Mago").Find(m => m.Fila == 0);
		// The lane 0 soldier goes from 10 to 15 life beside the mage while the mage keeps 10, and
		// it holds 15 for 2 s. It falls back to 10 only once it is more than 600 units past the
		// mage toward lower x.
		Hasta(() => soldado.info.Vida != 10, 20);
		Assert.Equal(15, soldado.info.Vida);
		Assert.Equal(10, mago.info.Vida);
		Juego.Comando("wait 2");
		Assert.Equal(15, soldado.info.Vida);
		Hasta(() => soldado.info.Vida != 15, 20);
		Assert.Equal(10, soldado.info.Vida);
		Assert.True(soldado.transform.position.x < mago.transform.position.x - 600);
	}

	[Fact]
	public void AThirdMageOnTheFieldDiesAtOnce() {
		Juego.Fase("Fase_1_8", "3.3");
		string impreso = Hasta(() => Todas("Enemigo Mago").Count == 3, 40);
		// Once three mages exist, one must be dead within 0.1 s, the third's creation line must
		// have printed, exactly two must stay normal, and the dead one must be gone within a
		// second.
		impreso += Hasta(() => Todas("Enemigo Mago").Exists(m => m.estado == Estados.MUERTO), 0.1f);
		Assert.Contains("Creando el mago numero 3", impreso);
		Assert.Equal(2, Todas("Enemigo Mago").FindAll(m => m.estado == Estados.NORMAL).Count);
		Hasta(() => Todas("Enemigo Mago").Count == 2, 1);
	}

	[Fact]
	public void APostPushesAnEnemyALaneTowardsTheMiddleAndWearsOutAfterThreeTouches() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("Poste", "Baldosa6,2");
		Poner("Poste", "Baldosa3,3");
		Base_Criaturas arriba = Todas("Poste").Find(p => p.Fila == 2), abajo = Todas("Poste").Find(p => p.Fila == 3);
		// The lane 2 post shows the downward sprite and moves the soldier to lane 3. The lane 3
		// post shows the upward one and moves it back to 2. The x windows bound where each push
		// happens.
		Assert.Equal("Poste abajo", Dibujo(arriba));
		Assert.Equal("Poste arriba", Dibujo(abajo));
		Hasta(() => Una("Enemigo Soldado") != null, 10);
		Base_Criaturas soldado = Una("Enemigo Soldado");
		Hasta(() => soldado.Fila == 3, 30);
		Assert.InRange(soldado.transform.position.x, 1420, 1420 + 600);
		// One push leaves the lane 2 post with 2 life.
		Assert.Equal(2, arriba.info.Vida);
		Hasta(() => soldado.Fila == 2, 30);
		Assert.InRange(soldado.transform.position.x, -1190, -1190 + 600);
		// Once worn out, the lane 2 post is removed and Creacion_Mundo's orc count for lane 2
		// drops to 0, while the lane 3 post remains.
		Hasta(() => arriba == null, 40);
		Assert.Equal(0, Creacion_Mundo.numOrcosPorFila[2]);
		Assert.NotNull(abajo);
	}

	[Fact]
	public void MudSlowsAnEnemyToAThirdUntilItLeaves() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("Barro", "Baldosa6,2");
		Hasta(() => Una("Enemigo Soldado") != null, 10);
		Base_Criaturas soldado = Una("Enemigo Soldado");
		Hasta(() => soldado.info.velocidad != 200, 30);
		// Speed 200 drops to 66 on the mud, a third of 200 with the fraction dropped. It returns
		// to 200 after the soldier leaves, and the x windows bracket the mud tile.
		Assert.Equal(66, soldado.info.velocidad);
		Assert.InRange(soldado.transform.position.x, 1420, 1420 + 500);
		Hasta(() => soldado.info.velocidad == 200, 30);
		Assert.InRange(soldado.transform.position.x, 1420 - 500, 1420);
	}

	[Fact]
	public void AMeatTrapAddsATenthToEachKillsMeatWhileItStands() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("Guerrero", "Baldosa4,2");
		Poner("Carne", "Baldosa6,2");
		List<int> premios = new List<int>();
		// Records the meat gained at the first two changes. The trap stands through the first and
		// is gone by the end. The first reward must be one more than the second, as in 11 with the
		// trap against 10 without.
		for(int muertos = 0; muertos < 2; muertos++) {
			int carne = Control_Marcador.getPuntuacionCarne();
			Hasta(() => Control_Marcador.getPuntuacionCarne() != carne, 30);
			premios.Add(Control_Marcador.getPuntuacionCarne() - carne);
			if(muertos == 0) Assert.NotNull(Una("Carne"));
		}
		Assert.Null(Una("Carne"));
		Assert.Equal(premios[1] + 1, premios[0]);
	}

	[Fact]
	public void AnArrowTrapGivesTheArchersInItsColumnItsPiercingArrows() {
		Juego.Fase("Fase_1_2", "3.3");
		Poner("ArqueroOrco", "Baldosa5,2");
		Poner("Flechas", "Baldosa5,0");
		Juego.Comando("wait 0.3");
		// Within 0.3 s the arrow trap raises the column 5 archer's attack to 8.
		Assert.Equal(8, Una("ArqueroOrco").info.puntosDeAtaque);
		Hasta(() => GameObject.Find("ProyectilArqueroOrco") != null, 30);
		Proyectiles flecha = GameObject.Find("ProyectilArqueroOrco").GetComponent<Proyectiles>();
		Assert.Contains("texture Flecha perforante volando", Juego.Comando("look"));
		Base_Criaturas soldado = Una("Enemigo Soldado");
		Hasta(() => soldado.info.Vida < 10, 5);
		// The piercing arrow takes 8 of the soldier's 10 life, yet afterwards it still exists with
		// 4 attack points.
		Assert.Equal(10 - 8, soldado.info.Vida);
		Assert.Equal(4, flecha.puntosDeAtaque);
		Assert.True(flecha != null);
	}

	// The tile just ahead of a walking enemy in its lane, if no other enemy is near them.
	static string BaldosaDelante(Base_Criaturas enemigo) {
		// Picks the tile in the enemy's lane with the greatest x that is still more than 700 units
		// below the enemy's x, the nearest tile ahead of an enemy walking toward lower x.
		Control_Baldosa mejor = null;
		foreach(GameObject objeto in EngineHost.SceneObjects()) {
			Control_Baldosa baldosa = objeto.GetComponent<Control_Baldosa>();
			if(baldosa != null && baldosa.Carril == enemigo.Fila && objeto.transform.position.x < enemigo.transform.position.x - 700
					&& (mejor == null || objeto.transform.position.x > mejor.transform.position.x)) mejor = baldosa;
		}
		foreach(Transform otro in Control_Juego.ConjuntoEnemigos.transform) {
			Base_Criaturas criatura = otro.GetComponent<Base_Criaturas>();
			// && binds tighter than ||, so this returns null when no tile matched, or when another
			// enemy that is not dead in the same lane lies between 300 below the tile's x and 1500
			// above the enemy's. A unit placed there then meets this enemy first.
			if(mejor == null || criatura != enemigo && criatura.Fila == enemigo.Fila && criatura.estado != Estados.MUERTO
					&& otro.position.x > mejor.transform.position.x - 300 && otro.position.x < enemigo.transform.position.x + 1500) return null;
		}
		return mejor.name;
	}

	static Base_Criaturas Rey(string nombre) {
		Base_Criaturas rey = Una("Enemigo " + nombre);
		// A king qualifies only when he is not dead, is not changing lanes and has a clear tile
		// ahead, so a unit can be placed in his path.
		return rey != null && rey.estado != Estados.MUERTO && !rey.GetComponent<Movimiento>().siCambiandoFila() && BaldosaDelante(rey) != null ? rey : null;
	}

	[Fact]
	public void TheKingCalledAgainRunsBackGivesTheOrderAtHisRearAndCharges() {
		Juego.Fase("Fase_2_4", "3.3");	// the king on lane 3, called again on lane 1 five columns later
		Hasta(() => Una("Enemigo Rey") != null && Una("Enemigo Rey").GetComponent<Rey_IA>().estado == EstadosRey.HACIA_RETAGUARDIA, 40);
		Base_Criaturas rey = Una("Enemigo Rey");
		Assert.Equal("Rey corriendo", Dibujo(rey));
		// Running back toward higher x, the king moves at -150 × 2.7 = -405 on layer 0. In the
		// standard pose his order sound prints beyond x 3900 on lane 1. He then charges at +405
		// back on the enemy layer.
		Assert.Equal(-150 * 2.7f, rey.info.velocidad, 1);
		Assert.Equal(0, rey.gameObject.layer);
		string impreso = Hasta(() => Dibujo(rey) == "Rey con el estandarte", 10);
		Assert.Contains("sound: orden de ataque", impreso);
		Assert.True(rey.transform.position.x > 3900);
		Assert.Equal(1, rey.Fila);
		Hasta(() => Dibujo(rey) == "Rey corriendo", 3);
		Assert.Equal(150 * 2.7f, rey.info.velocidad, 1);
		Assert.Equal(Unidades.CapaEnemigos, rey.gameObject.layer);
	}

	[Fact]
	public void TheChargingKingShieldsHimselfFromTheOrcsArrows() {
		Juego.Fase("Fase_2_4", "3.3");
		Poner("ArqueroOrco", "Baldosa7,3");
		Poner("ArqueroOrco", "Baldosa7,4");
		Hasta(() => Una("Enemigo Rey") != null && Dibujo(Una("Enemigo Rey")) == "Rey con el escudo", 30);
		Base_Criaturas rey = Una("Enemigo Rey");
		// While he shows the shield pose he sits on layer 0 and the two archers take no life from
		// him. The enemy layer returns when the pose ends.
		Assert.Equal(0, rey.gameObject.layer);
		int vida = rey.info.Vida;
		Hasta(() => Dibujo(rey) != "Rey con el escudo", 3);
		Assert.Equal(vida, rey.info.Vida);
		Assert.Equal(Unidades.CapaEnemigos, rey.gameObject.layer);
	}

	[Fact]
	public void TheKingChargesTheOrcsAheadAndLaughsAtHisThirdKill() {
		Juego.Fase("Fase_2_4", "3.3");
		// once the layout has called him back and he charges again, an orc ahead of him whenever he has none
		Hasta(() => Una("Enemigo Rey") != null && Una("Enemigo Rey").GetComponent<Rey_IA>().estado == EstadosRey.HACIA_RETAGUARDIA, 40);
		Base_Criaturas rey = Una("Enemigo Rey");
		Hasta(() => rey.info.velocidad > 0, 20);
		List<Base_Criaturas> muertos = new List<Base_Criaturas>();
		bool cargado = false;
		// Up to 1800 steps of 0.03 s. Whenever no living warrior stands ahead of the king in his
		// lane, he qualifies and 20 meat is on hand, a warrior goes on the tile ahead of him.
		for(int i = 0; i < 60 * 30 && muertos.Count < 3; i++) {
			bool hayOrco = Todas("Guerrero").Exists(g => g.Fila == rey.Fila && g.info.Vida > 0 && g.transform.position.x < rey.transform.position.x);
			if(!hayOrco && Rey("Rey") != null && Control_Marcador.getPuntuacionCarne() >= 20) Poner("Guerrero", BaldosaDelante(rey));
			List<Base_Criaturas> vivos = Todas("Guerrero").FindAll(g => g.info.Vida > 0);
			string impreso = Juego.Comando("wait 0.03");
			// Records that he was seen charging at 150 × 2.7 = 405 at least once.
			cargado |= Dibujo(rey) == "Rey corriendo" && rey.info.velocidad == 150 * 2.7f;
			foreach(Base_Criaturas g in vivos) {
				// A warrior alive before a step that dies during it while fighting the king counts
				// as his kill. Only the third kill's step may print his laugh.
				if(g.info.Vida <= 0 && g.GetComponent<Ataque_CuerpoaCuerpo>().Defensor == rey) {
					muertos.Add(g);
					Assert.Equal(muertos.Count == 3, impreso.Contains("sound: risa del rey"));
				}
			}
		}
		Assert.Equal(3, muertos.Count);
		Assert.True(cargado);
		Assert.Equal("Rey riendo", Dibujo(rey));
	}

	[Fact]
	public void ABeatenKingFleesAndABraveOneStays() {
		Juego.Fase("Fase_2_4", "3.3");
		Hasta(() => Rey("Rey") != null, 20);
		Base_Criaturas rey = Rey("Rey");
		Poner("Lancero", BaldosaDelante(rey));
		Hasta(() => rey.info.Vida <= 0, 20);
		int enemigos = Generacion_Soldados.numTotalEnemigos;
		Juego.Comando("wait 0.03");
		// When the common king's life reaches 0, he leaves the enemy total at once, shows the
		// running pose with life back at 60, moves to layer 0 and runs back at negative speed
		// until he is gone.
		Assert.Equal(enemigos - 1, Generacion_Soldados.numTotalEnemigos);
		Assert.Equal("Rey corriendo", Dibujo(rey));
		Assert.Equal(60, rey.info.Vida);
		Assert.Equal(0, rey.gameObject.layer);
		Assert.True(rey.info.velocidad < 0);
		Hasta(() => rey == null, 20);

		// Juego.Fase resets the game before the second phase, so the brave king runs in a fresh
		// one. He dies in place instead: death pose, shadow hidden, removed within 2 s.
		Juego.Fase("Fase_1_10", "3.3");
		Hasta(() => Rey("Rey Valiente") != null, 100);
		rey = Rey("Rey Valiente");
		Poner("Lancero", BaldosaDelante(rey));
		Hasta(() => rey.estado == Estados.MUERTO, 20);
		Juego.Comando("wait 0.03");
		Assert.Equal("Rey Valiente muriendo", Dibujo(rey));
		Assert.False(rey.transform.Find("Sombra").gameObject.active);
		Hasta(() => rey == null, 2);
	}

	[Fact]
	public void ATrumpeterSoundsOnceOnItsWay() {
		Juego.Fase("Fase_1_9", "3.3");
		Poner("Guerrero", "Baldosa5,0");
		List<Muerte> sonados = new List<Muerte>();
		for(int i = 0; i < 30 * 30; i++) {
			List<Muerte> antes = new List<Muerte>();
			// Before each step, gathers the trumpeters whose Muerte still holds a sound.
			foreach(Base_Criaturas t in Todas("Enemigo Trompetero")) if(t.GetComponent<Muerte>().sonido != null) antes.Add(t.GetComponent<Muerte>());
			string impreso = Juego.Comando("wait 0.03");
			int ahora = antes.FindAll(m => m.sonido == null).Count;
			// Trumpeters whose sound became null during the step must match the number of trumpet
			// lines printed in it, since splitting on the line yields one more piece than there
			// are matches.
			Assert.Equal(ahora, impreso.Split("sound: trompeta").Length - 1);
			foreach(Muerte m in antes.FindAll(m => m.sonido == null)) {
				// Each sounds somewhere between x 1490 and 4100.
				Assert.InRange(m.transform.position.x, 1500 - 10, 4100);
				sonados.Add(m);
			}
		}
		// Over 30 s exactly two trumpeters sound, and the first is destroyed by the end.
		Assert.Equal(2, sonados.Count);
		Assert.True(sonados[0] == null);	// beaten by the orc, silently
	}
}
