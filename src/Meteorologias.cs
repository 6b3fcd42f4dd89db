/*
 * Declares eleven constants valued 0 to 10, so Meteorologia_soleado is 0, the default, and NADA,
 * the last, is 10.
 */
using UnityEngine;

public enum Meteorologias{
	Meteorologia_soleado,
	Meteorologia_arcoiris,
	Meteorologia_niebla,
	Meteorologia_lluvia,
	Meteorologia_lluvia_niebla,
	Meteorologia_lluvia_suave,
	Meteorologia_tormenta,
	Meteorologia_tormenta_arena,
	Meteorologia_nieve,
	Meteorologia_nieve_suave,
	NADA
}
