using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the status of an animation and tells its listeners of each change, and of each frame
/// that a listener has among its framesWithEvent.
/// </summary>
public abstract class BaseAnimation : MonoBehaviour {
	protected EstadosAnimacion estado = EstadosAnimacion.STOP;
	private List<SpriteAnimationListener> listeners = new List<SpriteAnimationListener>();

	public void addListener(SpriteAnimationListener listener) {
		if(!listeners.Contains(listener)) {
			listeners.Add(listener);
		}
	}

	protected void cambiarEstado(EstadosAnimacion nuevoEstado) {
		estado = nuevoEstado;
		// A copy, because a listener may destroy objects or change animations while it is told.
		foreach(SpriteAnimationListener listener in listeners.ToArray()) {
			if(listener != null) {
				listener.onChangeStatus(this, nuevoEstado);
			}
		}
	}

	protected void avisarFrame(int frame) {
		foreach(SpriteAnimationListener listener in listeners.ToArray()) {
			if(listener != null && System.Array.IndexOf(listener.framesWithEvent, frame) >= 0) {
				listener.onFrame(this, frame);
			}
		}
	}
}
