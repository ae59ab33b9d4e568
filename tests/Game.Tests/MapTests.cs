/*
 * Checks map cells, which are trigger boxes placed along x with optional door boxes 5 units up.
 * When three cells overlap, the one with the highest kill thirst survives, is marked a war hero
 * and removes exactly one neighbour. A door survives only if it touches another collider.
 */
using UnityEngine;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class MapTests : EngineTest
    {
        private static MapCell Cell(string name, float x, params (string name, float x)[] doors)
        {
            // Colliders are set up while the objects are inactive. Doors are activated before
            // their cell, and the cell last.
            GameObject go = Make(name, null, typeof(BoxCollider), typeof(MapCell));
            go.transform.position = new Vector3(x, 0f, 0f);
            go.GetComponent<BoxCollider>().isTrigger = true;
            foreach (var (doorName, doorX) in doors)
            {
                GameObject door = Make(doorName, go.transform, typeof(BoxCollider), typeof(MapDoor));
                door.transform.position = new Vector3(doorX, 5f, 0f);
                door.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1f);
                door.GetComponent<BoxCollider>().isTrigger = true;
                door.SetActive(true);
            }
            go.SetActive(true);
            return go.GetComponent<MapCell>();
        }

        [Fact]
        public void TheThirstiestCellDestroysOneOverlappingCellOnly()
        {
            MapCell hero = Cell("hero", 100f);
            MapCell left = Cell("left", 200f);
            MapCell right = Cell("right", 300f);
            Frames(1);
            (hero.killThirst, left.killThirst, right.killThirst) = (0.9f, 0.5f, 0.1f);
            // The cells settle for a frame apart from each other, then move to overlap at −0.8, 0
            // and 0.8 with thirsts 0.9, 0.5 and 0.1.
            hero.transform.position = Vector3.zero;
            left.transform.position = new Vector3(-0.8f, 0f, 0f);
            right.transform.position = new Vector3(0.8f, 0f, 0f);
            Frames(2);

            Assert.True(hero != null);
            Assert.True(hero.warHero);
            // Exactly one of the other two cells is gone, whichever one it is.
            Assert.True((left == null) != (right == null));
        }

        [Fact]
        public void OnlyDoorsThatTouchSomethingSurvive()
        {
            var neighbour = new GameObject("neighbour");
            neighbour.AddComponent<BoxCollider>().size = new Vector3(12f, 7f, 1f);
            neighbour.transform.position = new Vector3(5f, 2.5f, 0f);
            // The neighbour spans x −1 to 11 and y −1 to 6. The door at (10, 5) touches it, but
            // the door at x −10 touches nothing.
            MapCell cell = Cell("cell", 0f, ("open door", 10f), ("blind door", -10f));
            Frames(2);

            Assert.Single(cell.GetComponentsInChildren<MapDoor>());
            Assert.True(cell.mapDoors[0].connected);
            // mapDoors keeps the doors in creation order, and the blind door's slot now compares
            // equal to null because it was destroyed.
            Assert.True(cell.mapDoors[1] == null);
            // The neighbour also covers the cell, which has no thirst to compare with it.
            Assert.DoesNotContain(Log, l => l.type == LogType.Exception);
        }
    }
}
