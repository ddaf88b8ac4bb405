// The start: does the Unity player's part for this project. It loads "tela inicial" (or the scene
// named by the first argument), runs the player loop and reads one gesture a line from standard
// input until the input ends or the game quits. See README.md for the gestures.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string cena = args.Length > 0 ? args[0] : "tela inicial";
        Cenas.Registrar();
        if (!Cenas.Existe(cena))
        {
            Console.Error.WriteLine("Não há cena chamada \"" + cena + "\".");
            return 2;
        }
        Jogador jogador = new Jogador();
        Console.WriteLine(jogador.Iniciar(cena));
        string linha;
        while (!EngineLoop.quit && (linha = Console.ReadLine()) != null)
            if (linha.Trim() != "")
                Console.WriteLine(jogador.Executar(linha));
        return 0;
    }
}
