/*
 * Declares four constants valued 0 to 3, so a zeroed value reads NINGUNO.
 */
using UnityEngine;

public enum TiposGUIBoton{NINGUNO,BOTON_UNIDAD,BOTON_ELIMINAR,BOTON_MENU}
