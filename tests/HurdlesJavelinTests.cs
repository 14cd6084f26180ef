using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class HurdlesJavelinTests {
	public HurdlesJavelinTests() {
		Host.Reset();
		Scenes.RegisterAll();
	}

	[Fact]
	public void RaceFromTheStartGivesTheTimeOnTheResultScreen() {
		Runner110Hurdles runner = CoreScenario.StartSingleEvent<Runner110Hurdles>("Hurdles110m");
		Assert.Equal(10, HurdlesScenario.Hurdles().Count);
		HurdlesScenario.Race(2.6f);
		Assert.True(runner.runnerHasFinished);
		Assert.False(runner.enabled);
		Assert.Equal(1f, AgendaManager.manager.currSessionProgress);
		AthleticEventsSetup.Result result = CoreScenario.ResultScreen().result;
		Assert.Equal(HurdleEvent.manager.result.performance, result.performance);
		Assert.InRange(result.performance, 11f, 16f);
		Assert.True(result.success);
		Assert.Equal(1, result.medal);
		// the pace-setter runs distance/duration while the race runs
		float opponentZ = HurdleEvent.manager.hurdlesOpponent.transform.position.z;
		Assert.InRange(opponentZ, 110f / 13f * (result.performance - 0.1f), 110f / 13f * (result.performance + 1.2f));
		// a second race: the sprint finger lifted in the run stops the runner half a second later; held again, the runner
		// touches the first hurdle with no jump, the hurdle tips over, and the race ends unfinished
		runner = CoreScenario.StartSingleEvent<Runner110Hurdles>("Hurdles110m");
		Hurdle first = HurdlesScenario.Hurdles()[0];
		HurdlesScenario.Press(0);
		Host.RunUntil(() => runner.animationRunner.IsPlaying("runFast"), 300);
		HurdlesScenario.Lift(0);
		Host.RunFor(0.4f);
		Assert.True(runner.animationRunner.IsPlaying("runFast"));
		Host.RunFor(0.2f);
		float z = runner.transform.position.z;
		Host.RunFor(0.5f);
		Assert.True(runner.animationRunner.IsPlaying("idle") && runner.transform.position.z == z);
		HurdlesScenario.Press(0);
		Host.RunUntil(() => runner.transform.position.z >= first.transform.position.z, 300);
		Host.Trigger(runner.gameObject, first.gameObject);
		Host.Step();
		Assert.True(!runner.enabled && runner.animationRunner.IsPlaying("hit"));
		GameObject copy = GameObject.Find("HurdleFalling(Clone)");
		Host.RunFor(0.5f);
		Assert.True(copy.transform.position.x < -0.1f && copy.transform.position.y < 0);
		Host.RunUntil(() => CoreScenario.ResultScreen() != null, 300);
		Assert.True(copy == null);
		Assert.False(runner.runnerHasFinished);
		Assert.False(CoreScenario.ResultScreen().result.success);
	}

	static void Aim(float markerY) {
		JavelinScenario.GaugeMarker().localPosition = new Vector3(0, markerY, 0);
		Host.Step();
	}

	/// <summary>
	/// A throw from the start, checked on the way: a run-up tapped 6 times a second, the left arrow held from the first
	/// aiming frame, the gauge swept, the finger lifted at 40 degrees; returns the distance on the result screen.
	/// </summary>
	static float Throw() {
		JavelinThrower thrower = CoreScenario.StartSingleEvent<JavelinThrower>("JavelinThrow");
		List<JavelinThrower.STEP> steps = new List<JavelinThrower.STEP> { thrower.step };
		System.Action record = () => { if (steps[steps.Count - 1] != thrower.step) steps.Add(thrower.step); };
		Host.onFrame += record;
		JavelinScenario.StartAndRun(6);
		// the run clip follows the tap rate above the minimum: start + (run - start) * refVelocity, over 4
		float rate = AthleticEvent.manager.currentTapFrequency;
		Assert.InRange(rate, 4f, 8f);
		Assert.Equal(((8 - 2) * (rate - 2) / ((AthleticEvent.MAX_TAP_FREQUENCY_TO_ACCELERATE - 2) / 2f) + 2) / 4f, thrower.transform.parent.GetComponent<Animation>()["run"].speed, 3);
		Assert.True(VARIABLES.currTotalScore[5] > 0);
		Host.RunUntil(() => thrower.step == JavelinThrower.STEP.animThrown, 300);
		// the arrow keys count from the lowest angle up to the highest; the gauge sets the angle within its range
		Host.KeyDown(KeyCode.LeftArrow);
		Host.Step(10);
		Assert.Equal(30f, thrower.angleThrow);
		Host.Step(30);
		Host.KeyUp(KeyCode.LeftArrow);
		Assert.Equal(50f, thrower.angleThrow);
		Aim(0.1f);
		Assert.Equal(20f, thrower.angleThrow);
		Aim(3f);
		Assert.Equal(50f, thrower.angleThrow);
		Aim(1.4f);
		Assert.Equal(20f + 30f * (7f - 1f) / 9f, thrower.angleThrow, 3);
		Assert.Equal(thrower.angleThrow, thrower.javelin.transform.eulerAngles.x, 2);
		JavelinScenario.Touch(0, TouchPhase.Ended);
		Host.Step();
		Vector3 from = thrower.javelin.throwPosition;
		JavelinScenario.Fly();
		Host.onFrame -= record;
		Vector3 landing = thrower.javelin.transform.position - from;
		landing.y = 0;
		AthleticEventsSetup.Result result = CoreScenario.ResultScreen().result;
		Assert.Equal(landing.magnitude, result.performance, 3);
		Assert.Equal(AthleticEvent.STEP.end, AthleticEvent.manager.step);
		Assert.Equal(new[] { JavelinThrower.STEP.starter, JavelinThrower.STEP.animStart, JavelinThrower.STEP.run, JavelinThrower.STEP.animThrow,
			JavelinThrower.STEP.animThrown, JavelinThrower.STEP.animReaction }, steps.ToArray());
		return result.performance;
	}

	[Fact]
	public void TheFieldRingsAreWholeStripsAndTheRecordRingCanBeDrawnOnTheBuiltField() {
		CoreScenario.StartSingleEvent<JavelinThrower>("JavelinThrow");
		Assert.Equal(36, GameObject.Find("lines_borders").transform.childCount);
		JavelinThrowerFieldManager.manager.BuildRecordLine(60);
		Host.Step();
		List<MeshFilter> strips = new List<MeshFilter>();
		foreach (MeshFilter filter in Object.FindObjectsOfType(typeof(MeshFilter)))
			if (filter.name.StartsWith("cell_") || filter.name == "line_element")
				strips.Add(filter);
		Assert.Equal(4, strips.Count);
		foreach (MeshFilter filter in strips) {
			// a strip of n segments has 2n + 2 vertices and 2n triangles, all turned the same way
			Vector3[] v = filter.mesh.vertices;
			int[] t = filter.mesh.triangles;
			Assert.Equal(3 * (v.Length - 2), t.Length);
			for (int i = 0; i < t.Length; i += 3) {
				Assert.True(t[i] != t[i + 1] && t[i + 1] != t[i + 2] && t[i] != t[i + 2] && t[i] < v.Length && t[i + 1] < v.Length && t[i + 2] < v.Length);
				Assert.True(Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]).y < 0);
			}
		}
	}

	[Fact]
	public void ThrowFromTheStartGivesTheDistanceOnTheResultScreen() {
		float distance = Throw();
		Assert.InRange(distance, 30f, 90f);
		// the same throw a minute later lands at the same distance
		Host.RunFor(60f);
		Assert.Equal(distance, Throw(), 3);
		// a run-up with no taps keeps the start speed and scores nothing; the finger lost while aiming fails the attempt
		JavelinThrower thrower = CoreScenario.StartSingleEvent<JavelinThrower>("JavelinThrow");
		JavelinScenario.Touch(0, TouchPhase.Began);
		Host.RunUntil(() => thrower.step == JavelinThrower.STEP.animThrow, 600);
		Assert.Equal(0.5f, thrower.transform.parent.GetComponent<Animation>()["run"].speed, 3);
		Assert.Equal(0f, VARIABLES.currTotalScore[5]);
		Host.RunUntil(() => thrower.step == JavelinThrower.STEP.animThrown, 300);
		JavelinScenario.Touch(0, TouchPhase.Canceled);
		Host.Step(2);
		Assert.Equal(JavelinThrower.STEP.failed, thrower.step);
		Assert.Equal(AthleticEvent.STEP.end, AthleticEvent.manager.step);
		AthleticEventsSetup.Result result = CoreScenario.ResultScreen().result;
		Assert.Equal(0f, result.performance);
		Assert.False(result.success);
	}
}
