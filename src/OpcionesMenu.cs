/*
 * Declares eight constants valued 0 to 7, so default(OpcionesMenu) is NUEVA_PARTIDA.
 */
using UnityEngine;

public enum OpcionesMenu{NUEVA_PARTIDA,CONTINUAR_PARTIDA,SALIR_JUEGO,CAMBIAR_MENU,IDIOMA,MUSICA,SONIDO,CREDITOS}
