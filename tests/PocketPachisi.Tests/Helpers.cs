using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using ParcheesiGame;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PocketPachisi.Tests
{
	static class Helpers
	{
		public const string SAVE_KEY = @"Software\ZenbeRo\PocketPachisi";

		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		// A click on the board at client coordinates, as MainForm receives it.
		public static void Click(MainForm form, int x, int y)
		{
			typeof(MainForm).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		public static void ClearRegistry()
		{
			Registry.CurrentUser.DeleteSubKeyTree(SAVE_KEY, false);
		}

		// Answers the next modal dialog of type T from a timer, as a person would.
		public static void AnswerDialog<T>(Action<T> answer) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				foreach (Form f in Application.OpenForms) {
					if (f is T && f.Visible) {
						timer.Stop();
						answer((T)f);
						return;
					}
				}
			};
			timer.Start();
		}

		// Red, the only player, on its turn with a 5 and a 3 to play, stored as the saved game.
		public static void SaveHumanTurn()
		{
			Game g = new Game();
			g.Board[PlayerColor.RED].Type = PlayerType.HUMAN;
			g.NewGame();
			g.Dices = new Dice[] { new Dice(5, false), new Dice(3, false) };
			ClearRegistry();
			Registry.CurrentUser.CreateSubKey(SAVE_KEY).SetValue("SavedGame", g.Save(), RegistryValueKind.Binary);
		}

		// Makes DiceBox draw the given values (0 to 35, see DiceBox.Throw) in turn, then 1 (a 1 and a 2).
		public static void SetDraws(params int[] draws)
		{
			typeof(DiceBox).GetField("rand", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new Draws(draws));
		}

		public static void ResetDraws()
		{
			typeof(DiceBox).GetField("rand", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new Random());
		}

		class Draws : Random
		{
			private readonly Queue<int> draws;

			public Draws(int[] draws)
			{
				this.draws = new Queue<int>(draws);
			}

			public override int Next(int maxValue)
			{
				return draws.Count > 0 ? draws.Dequeue() : 1;
			}
		}
	}
}
