using UnityEngine;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh for a test, as a new run of the program would: a new engine, the
/// game's statics back to their first values, and no saved preferences unless kept.
/// </summary>
public static class Juego {
	public static StringWriter Salida;

	public static void Nuevo(bool borrarPreferencias = true) {
		EngineHost.Reset();
		foreach(System.Type tipo in typeof(Control_Juego).Assembly.GetTypes()) {
			foreach(FieldInfo campo in tipo.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if(!campo.IsLiteral && !campo.IsInitOnly) campo.SetValue(null, null);
			}
			if(tipo.TypeInitializer != null && !tipo.ContainsGenericParameters) {
				// ConstructorInfo.Invoke does not run a type initializer again on .NET 10; a call in IL does.
				System.Reflection.Emit.DynamicMethod llamada = new System.Reflection.Emit.DynamicMethod("cctor", null, System.Type.EmptyTypes, tipo.Module, true);
				System.Reflection.Emit.ILGenerator il = llamada.GetILGenerator();
				il.Emit(System.Reflection.Emit.OpCodes.Call, tipo.TypeInitializer);
				il.Emit(System.Reflection.Emit.OpCodes.Ret);
				llamada.Invoke(null, null);
			}
		}
		EngineHost.PrefsFile = Path.Combine(Path.GetTempPath(), "orcos-tests-prefs.txt");
		if(borrarPreferencias) File.Delete(EngineHost.PrefsFile);
		AppStore.Paid = false;
		Random.seed = 1;
		Salida = new StringWriter();
		System.Console.SetOut(Salida);
		Anfitrion.Iniciar();
	}

	/// <summary>
	/// Loads a phase straight by its scene name after the start, and lets its loading banner pass.
	/// </summary>
	public static string Fase(string nombre, string espera) {
		Nuevo();
		EngineHost.LoadLevel(nombre);
		return Comando("wait " + espera);
	}

	/// <summary>
	/// A typed command of the start; returns what it printed and the status line.
	/// </summary>
	public static string Comando(string linea) {
		Salida.GetStringBuilder().Clear();
		Anfitrion.Ejecutar(linea);
		return Salida.ToString() + Anfitrion.Estado();
	}
}
