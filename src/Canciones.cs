/*
 * Declares eighteen constants with implicit values 0 to 17, so tambores_1 is 0 and OMS_3_lluvia is
 * 17.
 */
using UnityEngine;

public enum Canciones{
	tambores_1,
	tambores_2,
	tambores_3,
	tambores_4,
	OMS_1,
	OMS_2,
	OMS_3,
	OMS_4,
	OMS_5,
	OMS_intro,
	OMS_fantasia,
	ambiente_bosque,
	ambiente_campo,
	ambiente_desierto,
	ambiente_playa,
	ambiente_lluvia,
	ambiente_tormenta,
	OMS_3_lluvia
}
