// Stand-in for iTween, the tween library, which no registry serves: MoveTo and ScaleFrom with linear easing,
// run on the frames of the engine's stand-in.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	bool scale, local, ignoreTimeScale;
	Vector3 from, to;
	float time, elapsed;
	string onComplete;
	GameObject onCompleteTarget;

	// The keys are matched whatever their case.
	public static Hashtable Hash(params object[] pairs){
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for(int i = 0; i < pairs.Length; i += 2){
			h[pairs[i]] = pairs[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args){
		iTween t = start(target, args, false);
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.from = t.local ? target.transform.localPosition : target.transform.position;
		t.to = point(args, t.from);
	}

	// Sets the given scale, then tweens back to the original one.
	public static void ScaleFrom(GameObject target, Hashtable args){
		iTween t = start(target, args, true);
		t.to = target.transform.localScale;
		t.from = point(args, t.to);
		target.transform.localScale = t.from;
	}

	// A new tween replaces the running one of the same kind on that object.
	static iTween start(GameObject target, Hashtable args, bool scale){
		foreach(iTween running in target.comps.OfType<iTween>().ToArray()){
			if(running.scale == scale) Destroy(running);
		}
		iTween t = target.AddComponent<iTween>();
		t.scale = scale;
		t.time = Convert.ToSingle(args["time"]);
		t.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		t.onComplete = (string)args["oncomplete"];
		t.onCompleteTarget = (GameObject)args["oncompletetarget"] ?? target;
		return t;
	}

	static Vector3 point(Hashtable args, Vector3 otherwise){
		return new Vector3(args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : otherwise.x,
			args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : otherwise.y,
			args.ContainsKey("z") ? Convert.ToSingle(args["z"]) : otherwise.z);
	}

	void Update(){
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float k = time <= 0 ? 1 : Math.Min(1, elapsed / time);
		Vector3 now = from + (to - from) * k;
		if(scale){
			transform.localScale = now;
		}else if(local){
			transform.localPosition = now;
		}else{
			transform.position = now;
		}
		if(k < 1) return;
		Destroy(this);
		if(onComplete != null) onCompleteTarget.SendMessage(onComplete);
	}
}
