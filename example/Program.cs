// The start: does the host's part that Unity and the scene file would. It lays out one gameplay scene,
// sets the scripts' fields as the scene does, and runs the engine until the game-over menu shows.
using System;
using UnityEngine;

new GameObject("Main Camera").AddComponent<Camera>();

// EnemyAI chases this object's transform, and the Player tag lets the scripts find it by tag.
var player = new GameObject("Third Person Control (Green)") { tag = "Player" };
player.AddComponent<PlayerHealthGreen>();

var controller = new GameObject("Game Controller").AddComponent<GameControllerNew>();
// Each public GameObject or Texture field of the controller gets a fresh object named after the
// field, so none is left null and each draw is recorded under that name.
foreach (var field in typeof(GameControllerNew).GetFields())
	if (field.FieldType == typeof(GameObject))
		field.SetValue(controller, new GameObject(field.Name));
	else if (field.FieldType == typeof(Texture))
		field.SetValue(controller, new Texture { name = field.Name });
// The loop below ends when gameOverMenu becomes active, so that menu has to start off.
foreach (var panel in new[] { controller.zoomTexGO, controller.pauseMenu, controller.PausedPanel, controller.losePanel, controller.gameOverMenu, controller.missionCompletedMenu })
	panel.SetActive(false);
controller.mySkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle() } };

var levelLoad = new GameObject("Level Load").AddComponent<LevelLoad>();
// With no SelectLevel saved, GetInt gives 0, so LevelLoad leaves only Level1 active.
levelLoad.levels = new GameObject[8];
for (int i = 0; i < 8; i++)
	levelLoad.levels[i] = new GameObject("Level" + (i + 1));

var enemy = new GameObject("Enemy");
// At (60, 0, 12) the enemy is about 61 units from the player at the origin, beyond the 50 at which
// the tests show it still patrolling.
enemy.transform.position = new Vector3(60, 0, 12);
var agent = enemy.AddComponent<NavMeshAgent>();
enemy.AddComponent<Animation>();
var patrol = enemy.AddComponent<EnemyPatrolAI>();
patrol.navAgent = agent;
patrol.AllDestinations = new Transform[3];
for (int i = 0; i < 3; i++)
{
	patrol.AllDestinations[i] = new GameObject("Patrol Point " + i).transform;
	patrol.AllDestinations[i].position = new Vector3(60 + 15 * i, 0, 20 - 20 * i);
}
patrol.currentDest = patrol.AllDestinations[0];
patrol.StaticAnimations = new[] { new AnimationClip { name = "idle" }, new AnimationClip { name = "look around" } };
patrol.runAnim = new AnimationClip { name = "run" };
patrol.patrolPointLeastDelay = 1;
patrol.patrolPointMostDelay = 3;
var attack = enemy.AddComponent<EnemyAI>();
attack.target = player.transform;
attack.navAgent = agent;
var guard = enemy.AddComponent<PatrolAndAIswitch>();
guard.tagetRootObject = player;
guard.isPatrollingEnemy = true;

var fire = new GameObject("Fire").AddComponent<HealthDownFire>();
fire.player = player;
// The fire is one unit from the player, within the reach that costs 5 health a frame. That is 150
// a second, so 1000 runs out in the seventh second.
fire.transform.position = new Vector3(1, 0, 0);

// Each pass runs 30 frames and prints a line, and the loop stops only once the menu follows the
// death and the delayed GameOver.
for (int second = 1; !controller.gameOverMenu.activeSelf; second++)
{
	Engine.Run(1);
	var at = enemy.transform.position;
	Console.WriteLine($"{second,2} s  health {PlayerHealthGreen.myHealth,5}  enemy {(patrol.enabled ? "patrolling" : "attacking")} at ({at.x:0}, {at.z:0})  level {LevelLoad.selectedLevel + 1}  died {GameControllerNew.heroDied}  game over {GameControllerNew.isGameOver}");
}
Console.WriteLine("The game-over menu shows.");
