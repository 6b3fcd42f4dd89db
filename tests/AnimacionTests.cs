/*
 * Runs a four-frame, 10 fps sprite animation for two seconds in each play type. Each test checks
 * the ordered list of status changes and event frames that its listener recorded, and where the
 * animation ended.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class AnimacionTests {
	/// <summary>
	/// Records each status change by its name and each event frame as "frame N", in the order they
	/// were told, so a whole sequence can be compared at once.
	/// </summary>
	class Oyente : SpriteAnimationListener {
		public List<string> avisos = new List<string>();
		public override void onChangeStatus(BaseAnimation animacion, EstadosAnimacion newStatus) {
			avisos.Add(newStatus.ToString());
		}
		public override void onFrame(BaseAnimation animacion, int frame) {
			avisos.Add("frame " + frame);
		}
	}

	// Four frames at ten a second, telling frame 2 to its listener.
	static Oyente Reproducir(AnimationTypes tipo, float segundos, out SpriteAnimation animacion) {
		EngineHost.Reset();
		GameObject objeto = new GameObject("sprite");
		// The SIMPLE test reads the shown frame's texture offset from this renderer's material.
		objeto.AddComponent<Renderer>().sharedMaterial = new Material();
		animacion = objeto.AddComponent<SpriteAnimation>();
		animacion.numeroDeFrames = 4;
		animacion.fps = 10;
		animacion.tipo = tipo;
		Oyente oyente = objeto.AddComponent<Oyente>();
		oyente.framesWithEvent = new int[] { 2 };
		animacion.addListener(oyente);
		animacion.play();
		EngineHost.Run(segundos);
		return oyente;
	}

	[Fact]
	public void SimpleStopsOnceAndTellsOnlyItsEventFrames() {
		SpriteAnimation animacion;
		Oyente oyente = Reproducir(AnimationTypes.SIMPLE, 2, out animacion);
		Assert.Equal(new[] { "PLAYING", "frame 2", "STOP" }, oyente.avisos);
		// With four frames, 0.75 is 3 × 0.25, the offset the test takes for the last frame, so
		// SIMPLE ends there.
		Assert.Equal(0.75f, animacion.GetComponent<Renderer>().material.mainTextureOffset.x, 3);
	}

	[Fact]
	public void LoopNeverStops() {
		SpriteAnimation animacion;
		Oyente oyente = Reproducir(AnimationTypes.LOOP, 2, out animacion);
		Assert.DoesNotContain("STOP", oyente.avisos);
		// Two seconds at 10 fps is 20 frame steps, or five passes of four frames, so frame 2 comes
		// at least four times.
		Assert.True(oyente.avisos.FindAll(a => a == "frame 2").Count >= 4);
	}

	[Fact]
	public void VueltaComesBackToFrameZeroAndStops() {
		SpriteAnimation animacion;
		Oyente oyente = Reproducir(AnimationTypes.VUELTA, 2, out animacion);
		// Frame 2 is told once going out and once coming back, and the play then stops on frame 0.
		Assert.Equal(new[] { "PLAYING", "frame 2", "frame 2", "STOP" }, oyente.avisos);
		Assert.Equal(0, animacion.frame);
	}
}
