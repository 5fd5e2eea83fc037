// Host: builds the DevTests scene, the developer's harnesses and effect scripts that no scene of the app holds, as their
// scene would hold them: the client, life-timer and price checks (the client's reads the started app's context), the
// messaging API's test screen with its contact row prefab, the network service test, the right-to-left names, the
// daily bonus calendar's editor helper with its popup, the ramp texture baker, the component positions, and an effect
// ticked to play with its score popup prefab beside the curves, particles and button highlight scripts. Art is blank.
using Modules.App.Services.Client.Test;
using Modules.App.Services.Lanmeza.Test;
using UnityEngine;

namespace Host.Scenes
{
    public static class DevTestsSceneBuilder
    {
        public static void Build()
        {
            var root = new GameObject("DevTests");
            SceneObjects.Add<TestBaseClient>(root, "TestBaseClient");
            SceneObjects.Add<TestTimeLife>(root, "TestTimeLife");
            SceneObjects.Add<TestPrice>(root, "TestPrice");
            SceneObjects.Add<TestNetworkService>(root, "TestNetworkService");
            SceneObjects.Add<rtlnames>(root, "rtlnames");
            SceneObjects.Add<CalendarItemAdder>(root, "CalendarItemAdder");
            SceneObjects.Add<CreateRapmTextures>(root, "CreateRapmTextures");
            SceneObjects.Add<ComponentPositions>(root, "ComponentPositions");

            var prefabs = SceneObjects.Child(root, "Prefabs");
            prefabs.SetActive(false);
            // The messaging API's screen lists the contacts in rows made from its row prefab (four buttons each).
            var lanmeza = SceneObjects.Add<TestLanmezaAPI>(root, "TestLanmezaAPI");
            var row = SceneObjects.Child(prefabs, "FriendRow").AddComponent<TestFriend>();
            row.mainTest = lanmeza;
            row.buttons = new[] { SceneObjects.Child(row.gameObject, "Invite"), SceneObjects.Child(row.gameObject, "Gift"), SceneObjects.Child(row.gameObject, "Tease"), SceneObjects.Child(row.gameObject, "Reward") };
            lanmeza.prefabFriend = row.gameObject;

            var effect = SceneObjects.Add<BoosterVFXControl>(root, "BoosterVFX");
            effect.animationState = global::AnimationState.Match;
            effect.points = 60;
            effect.isPlay = true;
            var score = SceneObjects.Add<ScoreAnimationControl>(prefabs, "Score");
            // The popup rises a little each frame at its full size and fades out over a second.
            score.alphaAnimation = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
            score.translateYAnimation = new AnimationCurve(new Keyframe(0f, 0.02f), new Keyframe(1f, 0.02f));
            score.scaleAniamtion = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
            score.animationSpeed = 1f;
            effect.scorePrefab = score.gameObject;
            SceneObjects.Add<CurvesAnimationControl>(root, "CurvesAnimation");
            SceneObjects.Add<ParticlesControl>(root, "Particles");
            SceneObjects.Add<UIButtonAnimationControl>(root, "ButtonAnimation");
        }

    }
}
