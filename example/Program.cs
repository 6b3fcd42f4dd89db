using UnityEngine;

/// <summary>
/// The start: loads the main menu and reads one command a line from standard input, printing
/// the status after each.
/// </summary>
public static class Program {
	public static void Main() {
		Anfitrion.Iniciar();
		System.Console.WriteLine(Anfitrion.Estado());
		string linea;
		while(!EngineHost.QuitRequested && (linea = System.Console.ReadLine()) != null) {
			if(linea.Trim() == "") continue;
			if(!Anfitrion.Ejecutar(linea)) {
				System.Console.WriteLine("commands: click NAME, hover NAME, key NAME, wait SECONDS, look, quit");
				continue;
			}
			System.Console.WriteLine(Anfitrion.Estado());
		}
	}
}
