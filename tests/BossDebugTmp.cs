using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossDebugTmp
{
	const int FIRE = 3;
	[Fact]
	public void Trace()
	{
		int[] levels = { 1, 2, 4, 5, 6, 7, 8, 9 };
		using (StringWriter w = new StringWriter())
		{
			TextWriter old = Console.Out;
			foreach (int level in levels)
			{
				StringWriter sw = new StringWriter();
				Console.SetOut(sw);
				Play.Level(level);
				foreach (GameObject go in Engine.Live())
					if (go.GetComponent<NpcCreate>() != null) go.SendMessage("CreateBoss");
				Boss boss = null;
				Host.Wait(1f / 30);
				foreach (GameObject go in Engine.Live())
					if (go.GetComponent<Boss>() != null) boss = go.GetComponent<Boss>();
				w.WriteLine("level " + level + " boss " + (boss == null ? "none" : boss.name));
				FieldInfo st = typeof(Boss).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance);
				string last = null;
				PCManager.PCManagerScript.pc[0].fireLevel = FIRE; PCManager.PCManagerScript.pcState = PCManager.PCSTATE.initShoot;
				int sc = UIManager.score;
				for (int f = 0; f < 240 * 30 && boss; f++)
				{
					PCManager.blood = 100;
					string s = (string)st.GetValue(boss);
					Vector3 sp = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(boss.transform.position);
					string parts = "";
					foreach (Transform p in UIManager.npcBoss)
						if (p && p.gameObject.layer == 8)
						{
							Vector3 ps = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(p.position);
							parts += p.name + "@" + (int)ps.x + "," + (int)ps.y + " ";
						}
					if (s != last)
					{
						w.WriteLine(string.Format("t={0:F1} state={1} pos={2} screen=({3:F0},{4:F0}) control={5} speed={6} open={7} score={8}", f / 30f, s, boss.transform.position, sp.x, sp.y, UIManager.UIManagerScript.control.position, UIManager.UIManagerScript.controlScript.moveSpeed, parts, UIManager.score - sc));
						last = s;
					}
					PCManager pcm = PCManager.PCManagerScript;
					pcm.pc[pcm.currentPC].fireLevel = FIRE;
					if (pcm.pcState == PCManager.PCSTATE.shoot && pcm.pc[pcm.currentPC].fireLevel != FIRE) pcm.pcState = PCManager.PCSTATE.initShoot;
					foreach (Transform p in UIManager.npcBoss)
						if (p && p.gameObject.layer == 8 && pcm.pcObj)
						{
							Vector3 cam = UIManager.UIManagerScript.gameCameraTrans.position;
							Vector3 dir = p.position - cam;
							Vector3 at = cam + dir * (30f / -dir.y);
							pcm.pcObj.position = new Vector3(at.x, pcm.pcObj.position.y, pcm.pcObj.position.z);
							break;
						}
					Host.Wait(1f / 30);
					if (UIManager.UIManagerScript.uiState != UIManager.UISTATE.GameRun) { w.WriteLine("ui " + UIManager.UIManagerScript.uiState + " t=" + f / 30f); break; }
				}
				w.WriteLine("score delta " + (UIManager.score - sc));
				foreach (string line in sw.ToString().Split('\n'))
					if (line.Contains("Error") || line.Contains("Exception")) w.WriteLine("  LOG " + line);
				Console.SetOut(old);
			}
			File.WriteAllText("/tmp/bosstrace2.txt", w.ToString());
		}
	}
}
