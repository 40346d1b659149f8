/*
 * Builds bare gimmick and UI objects inside a running scene, advances time, and checks where the
 * objects moved, when they show and how the touch handler's flags change. Gimmick<T> gives each
 * object a one-unit sprite and a box collider before it adds the component. Scenes.set writes
 * private fields that a scene file would otherwise fill.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: gimmick activation and tweens, the movement rules, the touch handler.</summary>
public class RuleTests : GameTest
{
	private static T Gimmick<T>(float x, float y, Transform parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0f);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(1f, 1f);
		go.AddComponent<BoxCollider2D>();
		return go.AddComponent<T>();
	}

	[Fact]
	public void GimmicksStartWithinTheirIntervalReverseOnesPastItAndBulletsNearTheCharacter()
	{
		Start("Stage1Scene");
		Run(100f);
		GimmickDynamick normal = Gimmick<GimmickDynamick>(20f, 5f);
		GimmickDynamick reverse = Gimmick<GimmickDynamick>(-10f, 5f);
		reverse.isReverse = true;
		GimmickBullet bullet = Gimmick<GimmickBullet>(Character.Instance.transform.position.x + 20f, 5f);
		// After half a second, none has started: the normal one at x 20 still stands, the reverse
		// one at -10 keeps its sprite and collider off, and a bullet 20 units ahead of the
		// character stays at y 5.
		Run(500f);
		Assert.Equal(20f, normal.transform.position.x);
		Assert.Equal(-10f, reverse.transform.position.x);
		Assert.False(reverse.GetComponent<SpriteRenderer>().enabled);
		Assert.False(reverse.GetComponent<Collider2D>().enabled);
		Assert.Equal(5f, bullet.transform.position.y);

		// Moved to 14, -15.5 and 10 units ahead, each one is expected to start: the normal and
		// reverse ones move left, the reverse one appears, and the bullet rises.
		normal.transform.position = new Vector3(14f, 5f, 0f);
		reverse.transform.position = new Vector3(-15.5f, 5f, 0f);
		bullet.transform.position = new Vector3(Character.Instance.transform.position.x + 10f, 5f, 0f);
		Run(500f);
		Assert.True(normal.transform.position.x < 14f);
		Assert.True(reverse.transform.position.x < -15.5f);
		Assert.True(reverse.GetComponent<SpriteRenderer>().enabled && reverse.GetComponent<Collider2D>().enabled);
		Assert.True(bullet.transform.position.y > 5f);
	}

	[Fact]
	public void TweenGimmicksLoopUntilDestroyedAThrowArcsToItsSideAndAnExplosionEndsItself()
	{
		Start("LevelEditScene");
		Transform wave = new GameObject("Wave").transform;
		Transform repetitive = Gimmick<GimmickRepetitive>(0f, 0f, wave).transform;
		Transform piston = Gimmick<GimmickVerticalPiston>(0f, 0f, wave).transform;
		Transform stay = Gimmick<GimmickStay>(0f, 0f, wave).transform;
		GimmickExplosion explosion = Gimmick<GimmickExplosion>(0f, 0f, wave);
		GimmickThrowing throwing = Gimmick<GimmickThrowing>(0f, 0f, wave);
		Scenes.set(throwing, "direction", GimmickThrowing.Direction.Left);

		// The checks fall about a second apart from 1.95 s: the repetitive one swings between 2
		// and -2, the piston sinks and comes back to 2, the stay one steps 2 further left and
		// holds between steps, and the explosion grows to scale 2 and then destroys itself.
		Run(1950f);
		Assert.Equal(4f, throwing.transform.position.x, 1);
		Assert.Equal(2f, repetitive.localPosition.x, 1);
		Assert.Equal(2f, piston.localPosition.y, 1);
		Assert.Equal(-2f, stay.localPosition.x, 1);
		Assert.Equal(-2f, explosion.transform.localPosition.x, 1);
		Run(1000f);
		Assert.True(piston.localPosition.y < -1.5f);
		Assert.Equal(-2f, stay.localPosition.x, 1);
		Run(1000f);
		Assert.Equal(-2f, repetitive.localPosition.x, 1);
		Run(1000f);
		Assert.Equal(2f, piston.localPosition.y, 1);
		Assert.Equal(2f, explosion.transform.localScale.x, 1);
		Assert.Equal(-4f, stay.localPosition.x, 1);
		Run(1000f);
		Assert.Equal(2f, repetitive.localPosition.x, 1);
		Assert.False(explosion);
		Run(1000f);
		Assert.Equal(-6f, stay.localPosition.x, 1);

		Object.Destroy(repetitive.gameObject);
		// Running on after the destroy lets Dispose catch any script error the tween raises.
		Run(3000f);
		Assert.False(repetitive);
	}

	[Fact]
	public void TheWindLiftsTheDiveSinksAndTheCeilingGroundAndViewBound()
	{
		Start("Stage1Scene");
		Run(600f);
		Tap();
		Transform character = Character.Instance.transform;
		Hanger.Instance.GetComponent<BoxCollider2D>().enabled = false;
		// Set down at y 1, the character is expected to settle at y 5; placed at y 20, it is at
		// the ceiling of 11 after 20 ms.
		character.position = new Vector3(-4f, 1f, 0f);
		Run(3000f);
		Assert.Equal(5f, character.position.y, 2);

		character.position = new Vector3(-4f, 20f, 0f);
		Run(20f);
		Assert.Equal(11f, character.position.y, 2);

		Touch(640f, 360f, 1500f);
		Assert.Equal(-1f + 0.575f, character.position.y, 2);
		Host.Release(0);
		Run(3000f);
		Assert.True(character.position.y > 3f);

		// A drag to the right for 5 s pushes the character to the bound at x 15; eulerAngles wrap
		// to the range 0 to 360, so a tilt of -20 degrees reads 340 and passes the check for more
		// than 300.
		Touch(640f, 360f, 20f);
		Touch(900f, 360f, 5000f);
		Assert.Equal(15f, character.position.x, 2);
		Assert.True(Hanger.Instance.transform.root.rotation.eulerAngles.z > 300f);
		Host.Release(0);
	}

	[Fact]
	public void TouchHandlerTellsPressHoldDragSwipeAndTap()
	{
		Start("LevelEditScene");
		TouchHandler h = TouchManager.Instance.TouchHandlers[0];
		Touch(100f, 100f, 17f);
		// Seventeen ms after the press, the touch is Pressed and PreHoldPressing; after 250 ms
		// more it counts as Holding.
		Assert.True(h.Pressed && h.PreHoldPressing && !h.Holding);
		Run(250f);
		Assert.True(h.Holding && !h.PreHoldPressing && !h.Pressed);
		Host.Release(0);
		Run(17f);
		Assert.True(h.Released && h.StationaryReleased && !h.Swiped && !h.Holding);
		Run(17f);
		Assert.False(h.Released);

		Touch(100f, 100f, 17f);
		Touch(300f, 120f, 17f);
		// A 200-pixel move within 17 ms is a drag and, once released, a swipe to the right; the
		// same move held for 400 ms is only a release.
		Assert.True(h.Dragging && h.DragVector == new Vector2(200f, 20f));
		Host.Release(0);
		Run(17f);
		Assert.True(h.Swiped && !h.StationaryReleased && h.SwipeDirection.x > 0.99f);

		Touch(100f, 100f, 17f);
		Touch(300f, 100f, 400f);
		Host.Release(0);
		Run(17f);
		Assert.True(h.Released && !h.Swiped);

		GameObject button = new GameObject("Button");
		button.layer = Scenes.UI;
		button.transform.position = new Vector3(0f, 4.5f, 0f);
		button.AddComponent<BoxCollider2D>();
		h.TOUCH_MODE = TouchHandler.TouchMode.TOUCH_MODE_2D;
		Touch(640f, 360f, 17f);
		Assert.True(h.TouchedGUI() && h.TouchedObjects.ContainsKey(button.GetInstanceID()));
		Touch(100f, 600f, 17f);
		Assert.True(h.TouchedGUI() && h.TouchedObjects.Count == 0);
	}
}
