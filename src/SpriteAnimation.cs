using UnityEngine;

/// <summary>
/// Sprite sheet with the frames side by side in one row, shown through the material's offset
/// and scale. It plays from frame 0 each time its object is activated.
/// </summary>
public class SpriteAnimation : BaseAnimation {
	public int numeroDeFrames = 1;
	public int fps = 12;
	public AnimationTypes tipo = AnimationTypes.SIMPLE;

	[HideInInspector]
	public int frame;

	private int sentido = 1;	// 1 hacia delante, -1 de vuelta
	private float reloj;

	void OnEnable() {
		play();
	}

	void Update() {
		if(estado != EstadosAnimacion.PLAYING || fps <= 0) {
			return;
		}
		reloj += Time.deltaTime;
		while(estado == EstadosAnimacion.PLAYING && reloj >= 1f/fps) {
			reloj -= 1f/fps;
			avanzarFrame();
		}
	}

	public void play() {
		frame = 0;
		sentido = 1;
		reloj = 0;
		mostrarFrame();
		cambiarEstado(EstadosAnimacion.PLAYING);
	}

	/// <summary>
	/// Shows frame n and holds it.
	/// </summary>
	public void putImageFrame(int n) {
		frame = n;
		estado = EstadosAnimacion.STOP;
		mostrarFrame();
	}

	public void setFPS(int nuevosFps) {
		fps = nuevosFps;
	}

	private void avanzarFrame() {
		int siguiente = frame + sentido;
		if(siguiente >= numeroDeFrames || siguiente < 0) {
			switch(tipo) {
			case AnimationTypes.LOOP:
				siguiente = 0;
				break;
			case AnimationTypes.VUELTA:
				// Forward, then back to frame 0, then it stops.
				if(sentido < 0) {
					cambiarEstado(EstadosAnimacion.STOP);
					return;
				}
				sentido = -1;
				siguiente = frame - 1;
				break;
			case AnimationTypes.VUELTA_REPETITIVA:
				sentido = -sentido;
				siguiente = frame + sentido;
				break;
			default:
				cambiarEstado(EstadosAnimacion.STOP);
				return;
			}
		}
		frame = siguiente;
		mostrarFrame();
		avisarFrame(frame);
	}

	private void mostrarFrame() {
		Material material = GetComponent<Renderer>().material;
		material.mainTextureScale = new Vector2(1f/numeroDeFrames, 1);
		material.mainTextureOffset = new Vector2((float)frame/numeroDeFrames, 0);
	}
}
