using UnityEngine;

/// <summary>
/// Told by a BaseAnimation when its status changes and when it reaches one of framesWithEvent.
/// </summary>
public abstract class SpriteAnimationListener : MonoBehaviour {
	public int[] framesWithEvent = new int[0];	// Frames de la animación en los que se avisa con onFrame

	public virtual void Start() {
	}

	public abstract void onChangeStatus(BaseAnimation animacion, EstadosAnimacion newStatus);

	public abstract void onFrame(BaseAnimation animacion, int frame);
}
