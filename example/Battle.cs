// Plays the host's part: builds the battle scene in code, the way the engine's scene would hold
// it, and wires the scripts together. The engine itself is the stand-in in stubs/.
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Battle
{
    public static readonly string[] EnemyNames = { "Wolf", "TV", "CloudMusic" };
    /// <summary>
    /// The scene's texts, in the order they were made.
    /// </summary>
    public static readonly List<TextMeshProUGUI> Texts = new List<TextMeshProUGUI>();

    /// <summary>
    /// Components are added in script execution order, so that a press that opens a menu doesn't
    /// also confirm in it.
    /// </summary>
    public static Enemy Build(string enemyName)
    {
        Texts.Clear();
        Canvas worldUI = Make("WorldUI", null, Vector3.zero).AddComponent<Canvas>();

        GameObject heartObject = Make("Heart", null, Vector3.zero);
        PlayerHeart heart = heartObject.AddComponent<PlayerHeart>();
        heartObject.AddComponent<SpriteRenderer>();
        heartObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        heartObject.AddComponent<AudioSource>();
        heartObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        heart.audio_Hurt = Clip("heart hurt");
        heart.audio_Death = Clip("heart death");
        GameObject healthBar = Make("HP", worldUI.transform, new Vector3(0, -4, 0));
        heart.healthSlider = healthBar.AddComponent<SlidingNumericalSlot>();
        heart.healthSlider.slider = healthBar.AddComponent<Slider>();
        heart.healthSlider.slider.value = 1;
        heart.healthSlider.ShowText = Text(healthBar, "10/10");

        GameObject area = Make("ActionArea", worldUI.transform, Vector3.zero);
        RectTransform areaRect = area.AddComponent<RectTransform>();
        areaRect.sizeDelta = new Vector2(20, 6);
        ActionAreaUI arena = area.AddComponent<ActionAreaUI>();
        arena.fatherTrans = areaRect;
        arena.Collider2D_top = Wall("Top", area, new Vector3(0, 3, 0), new Vector2(20, 0.5f));
        arena.Collider2D_buttom = Wall("Bottom", area, new Vector3(0, -3, 0), new Vector2(20, 0.5f));
        arena.Collider2D_left = Wall("Left", area, new Vector3(-10, 0, 0), new Vector2(0.5f, 6));
        arena.Collider2D_right = Wall("Right", area, new Vector3(10, 0, 0), new Vector2(0.5f, 6));

        ActionUIButton_Fight fight = Button<ActionUIButton_Fight>("Fight", worldUI, new Vector3(-5, -6, 0));
        fight.FightUI = Make("FightUI", worldUI.transform, Vector3.zero);
        fight.FightWhiteBlock = Make("WhiteBlock", fight.FightUI.transform, new Vector3(-10, 0, 0));
        fight.FightUI.SetActive(false);
        fight.speed = 0.25f;

        ActionUIButton_Act act = Button<ActionUIButton_Act>("Act", worldUI, new Vector3(5, -6, 0));
        act.ActionUI = Make("ActionUI", worldUI.transform, Vector3.zero);
        act.ActActionUIButtons = new ActActionUIButton[4];
        for (int i = 0; i < act.ActActionUIButtons.Length; i++)
        {
            GameObject optionObject = Make("Option" + i, act.ActionUI.transform, new Vector3(i % 2 == 0 ? -6 : 2, i < 2 ? 1 : -1, 0));
            ActActionUIButton option = optionObject.AddComponent<ActActionUIButton>();
            option.heartTreansPos = optionObject.transform;
            option.showtext = Text(optionObject, i == 0 ? "* Check" : "");
            act.ActActionUIButtons[i] = option;
        }

        GameObject bubble = Make("Dialogue", worldUI.transform, new Vector3(4, 8, 0));
        bubble.AddComponent<DialogueImageUI>().showtext = Text(bubble, "");

        GameObject info = Make("Info", worldUI.transform, Vector3.zero);
        info.SetActive(false);
        FightManager manager = Make("FightManager", null, Vector3.zero).AddComponent<FightManager>();
        manager.worldUIcanvas = worldUI;
        manager.InforShowText = Text(info, "");
        manager.actionUIButtons = new ActionUIButton[] { fight, act };
        GameObject bullet = Make("Bullet", null, Vector3.zero);
        bullet.SetActive(false);
        bullet.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        manager.BulletPrefab = bullet.AddComponent<Bullet>();
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Rigidbody2D>();

        GameObject enemyObject = Make(enemyName, null, new Vector3(0, 7, 0));
        enemyObject.AddComponent<SpriteRenderer>();
        enemyObject.AddComponent<Animator>();
        enemyObject.AddComponent<AudioSource>();
        Enemy enemy = AddEnemy(enemyObject);
        enemy.Particle = Make("Particle", enemyObject.transform, new Vector3(0, 7, 0));
        enemy.Particle.AddComponent<ParticleSystem>();
        enemy.audio_Hurt = Clip(enemyName + " hurt");
        enemy.audio_Death = Clip(enemyName + " death");
        enemy.enemyData = SaveLoadManager.Load<EnemyData>(Path.Combine(AppContext.BaseDirectory, "Data", enemyName + ".json"));
        return enemy;
    }

    /// <summary>
    /// The enemy with the skill settings that its attacks read.
    /// </summary>
    private static Enemy AddEnemy(GameObject enemyObject)
    {
        switch (enemyObject.name)
        {
            case "Wolf":
                Enemy_Wolf wolf = enemyObject.AddComponent<Enemy_Wolf>();
                wolf.rain_ActionAreaSize = new Vector2(10, 6);
                wolf.rain_DurationTime = 3;
                wolf.rain_IntervalTime = 0.5f;
                wolf.rain_EndDurationTime = 2;
                wolf.rain_SkillOffset = new Vector2(0, 0.5f);
                return wolf;
            case "TV":
                Enemy_TV tv = enemyObject.AddComponent<Enemy_TV>();
                tv.Lightning_ActionAreaSize = new Vector2(10, 6);
                tv.Lightning_DurationTime = 3;
                tv.Lightning_IntervalTime = 0.5f;
                tv.Lightning_EndDurationTime = 1.5f;
                tv.Lightning_SkillOffset = new Vector2(0, 0.5f);
                tv.goodJob_ActionAreaSize = new Vector2(8, 6);
                tv.fire_EndDurationTime = 3;
                return tv;
            case "CloudMusic":
                Enemy_CloudMusic cloudMusic = enemyObject.AddComponent<Enemy_CloudMusic>();
                cloudMusic.rain_ActionAreaSize = new Vector2(10, 6);
                cloudMusic.rain_DurationTime = 3;
                cloudMusic.rain_IntervalTime = 0.5f;
                cloudMusic.rain_EndDurationTime = 2;
                cloudMusic.rain_SkillOffset = new Vector2(0, 0.5f);
                cloudMusic.music1_ActionAreaSize = new Vector2(14, 6);
                cloudMusic.music1_DurationTime = 3;
                cloudMusic.music1_IntervalTime = 0.6f;
                cloudMusic.music1_EndDurationTime = 1.5f;
                cloudMusic.music2_ActionAreaSize = new Vector2(14, 4);
                cloudMusic.music2_DurationTime = 3;
                cloudMusic.music2_IntervalTime = 0.6f;
                cloudMusic.music2_EndDurationTime = 1.5f;
                return cloudMusic;
            default:
                throw new ArgumentException("no enemy named " + enemyObject.name);
        }
    }

    private static GameObject Make(string name, Transform parent, Vector3 position)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.position = position;
        return obj;
    }

    private static TextMeshProUGUI Text(GameObject obj, string text)
    {
        TextMeshProUGUI textMesh = obj.AddComponent<TextMeshProUGUI>();
        textMesh.text = text;
        Texts.Add(textMesh);
        return textMesh;
    }

    private static BoxCollider2D Wall(string name, GameObject area, Vector3 position, Vector2 size)
    {
        BoxCollider2D wall = Make(name, area.transform, position).AddComponent<BoxCollider2D>();
        wall.size = size;
        return wall;
    }

    private static T Button<T>(string name, Canvas worldUI, Vector3 position) where T : ActionUIButton, new()
    {
        GameObject obj = Make(name, worldUI.transform, position);
        T button = obj.AddComponent<T>();
        button.iconImage = Make(name + "Icon", obj.transform, position + new Vector3(-1.5f, 0, 0)).AddComponent<Image>();
        button.outlineImage = obj.AddComponent<Image>();
        button.showtext = Text(obj, name.ToUpper());
        button.outlineImage.color = button.startColor;
        button.showtext.color = button.startColor;
        return button;
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
