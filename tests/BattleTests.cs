/*
 * Drives the example's battle scene: each test calls Start with an enemy name, feeds keys through
 * Press or Engine.Hold, advances simulated time with Engine.Seconds or Engine.Frames, and asserts
 * on the singletons FightManager, PlayerHeart, ActionAreaUI and DialogueImageUI. Waits are often
 * paired to fall just before and just after a transition, so they pin a duration and not only an
 * outcome. Calling Random.InitState before Start makes the random choice of attack repeatable.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// What the battle does, through the example's scene: the menu, FIGHT, ACT, the three enemies'
/// turns, bullets, death, spare and the item tool.
/// </summary>
public class BattleTests : SceneTest
{
    [Fact]
    public void BattleStartSelectsFightAndCreatesTheEnemy()
    {
        Enemy enemy = Start("Wolf");
        ActionUIButton fight = FightManager.Instance.actionUIButtons[0];

        // At start FIGHT is the selected button, with its icon hidden and its outline and label
        // yellow, and the heart waits at the origin unable to move.
        Assert.False(fight.iconImage.gameObject.activeSelf);
        Assert.Equal(Color.yellow, fight.outlineImage.color);
        Assert.Equal(Color.yellow, fight.showtext.color);
        Assert.False(PlayerHeart.Instance.ifcouldmove);
        Assert.Equal(Vector3.zero, PlayerHeart.Instance.transform.position);
        Assert.Same(enemy, FightManager.Instance.nowEnemy);
        Assert.Equal(30, enemy.curHP);
        // 20 by 6 is the resting arena size that attacks shrink and later restore.
        Assert.Equal(new Vector2(20, 6), ActionAreaUI.Instance.fatherTrans.sizeDelta);
        Assert.False(DialogueImageUI.Instance.gameObject.activeSelf);
        Assert.False(((ActionUIButton_Act)FightManager.Instance.actionUIButtons[1]).ActionUI.activeSelf);
        // The idle enemy moves by itself, so only a change of position is checked.
        Vector3 before = enemy.transform.position;
        Engine.Seconds(0.5f);
        Assert.NotEqual(before, enemy.transform.position);
    }

    [Fact]
    public void MenuWrapsAroundAndConfirmOpensTheButton()
    {
        Start("Wolf");
        ActionUIButton[] buttons = FightManager.Instance.actionUIButtons;

        Press(KeyCode.D);
        Assert.Equal(Color.yellow, buttons[1].showtext.color);
        Assert.Equal(buttons[0].startColor, buttons[0].showtext.color);
        Assert.True(buttons[0].iconImage.gameObject.activeSelf);
        // Right from index 1 lands on 0 and Left from 0 on 1, so the selection wraps both ways.
        Press(KeyCode.RightArrow);
        Assert.Equal(0, FightManager.Instance.SelectActionButtonNum);
        Press(KeyCode.LeftArrow);
        Assert.Equal(1, FightManager.Instance.SelectActionButtonNum);
        Press(KeyCode.A);
        // Space confirms like Return.
        Press(KeyCode.Space);
        Assert.True(((ActionUIButton_Fight)buttons[0]).FightUI.activeSelf);
    }

    [Fact]
    public void FightHitInTheMiddleDealsFullDamageThenTheEnemyAttacks()
    {
        Enemy enemy = Start("Wolf");

        // 0.78 s after the bar opens, the block is in the middle, where the second Return deals
        // the full 10 damage, 30 to 20, and the enemy's turn starts.
        Press(KeyCode.Return);
        Engine.Seconds(0.78f);
        Press(KeyCode.Return);

        Assert.Equal(20, enemy.curHP);
        Assert.Contains("(sound: Wolf hurt)", log.ToString());
        Assert.False(((ActionUIButton_Fight)FightManager.Instance.actionUIButtons[0]).FightUI.activeSelf);
        Assert.True(enemy.ifAttacking);
    }

    /// <summary>
    /// Wolf starts at 30 HP, so the rows give damage by the block's x: 1 gives 10, 4.5 gives 5, 9
    /// gives 3 and 9.5 gives 2.
    /// </summary>
    [Theory]
    [InlineData(1f, 20f)]
    [InlineData(4.5f, 25f)]
    [InlineData(9f, 27f)]
    [InlineData(9.5f, 28f)]
    public void FightRatioFallsByDistanceFromTheMiddle(float distance, float hpLeft)
    {
        Enemy enemy = Start("Wolf");
        ActionUIButton_Fight fight = (ActionUIButton_Fight)FightManager.Instance.actionUIButtons[0];

        Press(KeyCode.Return);
        fight.FightWhiteBlock.transform.position = new Vector3(distance, 0, 0);
        Press(KeyCode.Return);

        Assert.Equal(hpLeft, enemy.curHP, 3);
    }

    [Fact]
    public void FightBarReachingTheFarEdgeDealsNothing()
    {
        Enemy enemy = Start("Wolf");

        Press(KeyCode.Return);
        // Without a second press the block passes the far edge within 1.7 s, ending the turn with
        // no damage.
        Engine.Seconds(1.7f);

        Assert.Equal(30, enemy.curHP);
        Assert.True(enemy.ifAttacking);
    }

    [Fact]
    public void ActAddsMercyShowsItsTextAndTheEnemyAnswers()
    {
        Enemy enemy = Start("Wolf");
        ActionUIButton_Act act = (ActionUIButton_Act)FightManager.Instance.actionUIButtons[1];

        // D and Return open the ACT list, then D and Return use option 1, Pet, which adds 2 mercy
        // and brings one of the enemy's random answers for that act.
        Press(KeyCode.D);
        Press(KeyCode.Return);
        Assert.Equal("* Pet", act.ActActionUIButtons[1].showtext.text);
        Assert.Equal("* Stare", act.ActActionUIButtons[3].showtext.text);
        Press(KeyCode.D);
        Press(KeyCode.Return);

        Assert.Equal(2, enemy.curMercyActPoint);
        Assert.Equal(" * You pet Wolf. It growls.", FightManager.Instance.InforShowText.text);
        Assert.Contains(DialogueImageUI.Instance.showtext.text, enemy.enemyData.actDialogueText[0].RandomdialogueText);
        Assert.True(DialogueImageUI.Instance.gameObject.activeSelf);
        // The enemy attacks only after Return dismisses the info text.
        Press(KeyCode.Return);
        Assert.False(FightManager.Instance.InforShowText.gameObject.activeSelf);
        Assert.True(enemy.ifAttacking);
    }

    [Fact]
    public void ActGridMovesTheHeartAndCheckShowsTheEnemysInfo()
    {
        Enemy enemy = Start("Wolf");
        ActionUIButton_Act act = (ActionUIButton_Act)FightManager.Instance.actionUIButtons[1];
        Press(KeyCode.D);
        Press(KeyCode.Return);

        // The moves trace a 2 by 2 grid, 0 and 1 below and 2 and 3 above: D from 0 gives 1, W
        // gives 3, Left gives 2 and Down gives 0, and the heart sits at each option's position
        // plus offset.
        foreach ((KeyCode key, int option) in new[] { (KeyCode.D, 1), (KeyCode.W, 3), (KeyCode.LeftArrow, 2), (KeyCode.DownArrow, 0) })
        {
            Press(key);
            Assert.Equal(option, act.selectActActionUIButtonNum);
            Assert.Equal(act.ActActionUIButtons[option].transform.position + (Vector3)act.offset, PlayerHeart.Instance.transform.position);
        }
        // Option 0 shows the enemy's ReadInfor and gets no answer.
        Press(KeyCode.Return);

        Assert.Equal(" * " + enemy.enemyData.ReadInfor, FightManager.Instance.InforShowText.text);
        Assert.False(DialogueImageUI.Instance.gameObject.activeSelf);
    }

    /// <summary>
    /// After 3 pets a fourth gives a later white line and no mercy; with 8 mercy one pet reaches 10
    /// and the yellow spare prompt appears; the Pet counter rises by one either way.
    /// </summary>
    [Theory]
    [InlineData(3, 0f, 0f, " * Wolf leans into your hand.", false)]
    [InlineData(0, 8f, 10f, "* Wolf doesn't want to fight you anymore.", true)]
    public void ActStepsPastTheLastAndMercyTurnsTheTextYellow(int uses, float mercy, float mercyAfter, string text, bool yellow)
    {
        Enemy enemy = Start("Wolf");
        enemy.curIndecofActDialogueText[0] = uses;
        enemy.curMercyActPoint = mercy;

        Press(KeyCode.D);
        Press(KeyCode.Return);
        Press(KeyCode.D);
        Press(KeyCode.Return);

        Assert.Equal(mercyAfter, enemy.curMercyActPoint);
        Assert.Equal(text, FightManager.Instance.InforShowText.text);
        Assert.Equal(yellow ? Color.yellow : Color.white, FightManager.Instance.InforShowText.color);
        Assert.Equal(uses + 1, enemy.curIndecofActDialogueText[0]);
    }

    /// <summary>
    /// Through EnemyAttack the Wolf has 2 bullets out at 1.1 s, and attack1 called directly has
    /// none yet; both narrow the arena to 10 by 6.
    /// </summary>
    [Theory]
    [InlineData(false, 2)]
    [InlineData(true, 0)]
    public void WolfAttacksHandTheTurnBackAfterTheirTime(bool attack1, int bulletsAtFirst)
    {
        Enemy_Wolf wolf = (Enemy_Wolf)Start("Wolf");
        FightManager.Instance.actionButtonDown = true;

        if (attack1)
        {
            wolf.StartCoroutine(wolf.attack1());
        }
        else
        {
            wolf.EnemyAttack();
        }
        Engine.Seconds(1.1f);
        Assert.Equal(new Vector2(10, 6), ActionAreaUI.Instance.fatherTrans.sizeDelta);
        Assert.Equal(bulletsAtFirst, Bullets().Length);
        // The attack is still running at 4.9 s and has ended by 5.1 s: the flag is cleared, the
        // bullets are gone and FIGHT is selected again.
        Engine.Seconds(3.8f);
        Assert.True(FightManager.Instance.actionButtonDown);
        Engine.Seconds(0.2f);

        Assert.False(FightManager.Instance.actionButtonDown);
        Assert.False(wolf.ifAttacking);
        Assert.Empty(Bullets());
        Assert.Equal(Color.yellow, FightManager.Instance.actionUIButtons[0].showtext.color);
        Engine.Seconds(1);
        Assert.Equal(new Vector2(20, 6), ActionAreaUI.Instance.fatherTrans.sizeDelta);
    }

    /// <summary>
    /// The seed fixes which attack is picked, seen in the arena size and bullet count at the given
    /// time; stillAttacking is extra time after which the turn must still be running.
    /// </summary>
    [Theory]
    [InlineData("TV", 3, 10f, 6f, 1.1f, 4, 0f)]
    [InlineData("TV", 4, 8f, 6f, 1.3f, 10, 11.8f)]
    [InlineData("TV", 1, 8f, 6f, 1.8f, 1, 0f)]
    [InlineData("CloudMusic", 3, 10f, 6f, 1.1f, 2, 0f)]
    [InlineData("CloudMusic", 4, 14f, 6f, 1.3f, 2, 0f)]
    [InlineData("CloudMusic", 1, 14f, 4f, 1.3f, 2, 0f)]
    public void TvAndCloudMusicAttacksHandTheTurnBack(string enemyName, int seed, float width, float height, float seconds, int bullets, float stillAttacking)
    {
        UnityEngine.Random.InitState(seed);
        Enemy enemy = Start(enemyName);
        // 1000 HP keeps the heart alive until the attack ends.
        PlayerHeart.Instance.setHP(1000);
        FightManager.Instance.actionButtonDown = true;

        enemy.EnemyAttack();
        Engine.Seconds(seconds);
        Assert.Equal(new Vector2(width, height), ActionAreaUI.Instance.fatherTrans.sizeDelta);
        Assert.Equal(bullets, Bullets().Length);
        Engine.Seconds(stillAttacking);
        Assert.True(FightManager.Instance.actionButtonDown);
        // Ten seconds outlast each attack here, and gravity must be back at its default
        // afterwards.
        Engine.Seconds(10);

        Assert.False(FightManager.Instance.actionButtonDown);
        Assert.Empty(Bullets());
        Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);
    }

    [Fact]
    public void HeartMovesOnlyOnceTheArenaHasItsNewSize()
    {
        Start("Wolf");
        PlayerHeart heart = PlayerHeart.Instance;
        ActionAreaUI arena = ActionAreaUI.Instance;
        FightManager.Instance.actionButtonDown = true;

        // The heart stays frozen while the arena resizes: at 0.5 s, D held has moved nothing and
        // the top collider is still 20 wide.
        arena.changearea(new Vector2(10, 4));
        Engine.Hold(KeyCode.D);
        Engine.Seconds(0.5f);
        Assert.Equal(Vector3.zero, heart.transform.position);
        Assert.Equal(20, arena.Collider2D_top.size.x);
        Engine.Seconds(0.5f);
        Assert.Equal(new Vector2(10, 4), arena.fatherTrans.sizeDelta);
        Assert.Equal(10, arena.Collider2D_buttom.size.x);
        Assert.Equal(4, arena.Collider2D_left.size.y);
        Assert.True(heart.ifcouldmove);
        Engine.Seconds(1);
        // Holding D for a second stops the heart at x 5, half the new width of 10.
        Engine.Hold();
        Assert.Equal(5, heart.transform.position.x, 3);

        arena.resetarea();
        Engine.Seconds(1);
        Assert.Equal(new Vector2(20, 6), arena.fatherTrans.sizeDelta);
        Assert.Equal(6, arena.Collider2D_right.size.y);
    }

    /// <summary>
    /// Wolf's bullet 0 deals 2 and is used up; TV's bullet 1 deals 1 and stays.
    /// </summary>
    [Theory]
    [InlineData("Wolf", 0, 8f, 0)]
    [InlineData("TV", 1, 9f, 1)]
    public void BulletTouchingTheHeartHurtsIt(string enemyName, int bulletIndex, float hpLeft, int bulletsLeft)
    {
        Enemy enemy = Start(enemyName);
        PlayerHeart heart = PlayerHeart.Instance;

        Bullet bullet = FightManager.Instance.GetPooledObject();
        bullet.Initialize(enemy.enemyData.bulletData[bulletIndex]);
        bullet.transform.position = heart.transform.position;
        bullet.gameObject.SetActive(true);
        Engine.Frames(1);

        Assert.Equal(hpLeft, heart.curHP);
        Assert.Equal(hpLeft + "/10", heart.healthSlider.ShowText.text);
        Assert.Contains("(sound: heart hurt)", log.ToString());
        Assert.Equal(bulletsLeft, Bullets().Length);
        // Healing stops at the maximum of 10, and setHP(3) puts the slider at 3 out of 10.
        heart.addHP(5);
        Assert.Equal("10/10", heart.healthSlider.ShowText.text);
        heart.setHP(3);
        Assert.Equal(0.3f, heart.healthSlider.slider.value, 3);
    }

    [Fact]
    public void PlayerDeathStopsTheEnemyAndLoadsTheMainMenu()
    {
        // With seed 4, CloudMusic's attack has set gravity y to 0 by 1.3 s.
        UnityEngine.Random.InitState(4);
        Enemy enemy = Start("CloudMusic");
        enemy.EnemyAttack();
        Engine.Seconds(1.3f);
        Assert.Equal(0, Physics2D.gravity.y);
        int bullets = Bullets().Length;

        // This kills the heart at once: the world UI canvas hides and the death sound plays.
        PlayerHeart.Instance.deleteHP(10);

        Assert.False(FightManager.Instance.worldUIcanvas.gameObject.activeSelf);
        Assert.Contains("(sound: heart death)", log.ToString());
        Engine.Seconds(1.1f);
        // The bullets are left as they were while the heart fades to alpha 0, and scene 0 loads
        // about three seconds after death with gravity restored.
        Assert.Equal(bullets, Bullets().Length);
        Assert.Equal(0, PlayerHeart.Instance.GetComponent<SpriteRenderer>().color.a);
        Engine.Seconds(2);
        Assert.Equal(0, Engine.LoadedScene);
        Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);
    }

    [Fact]
    public void EnemyDeathRaisesTheEventStartsNoAttackAndLoadsTheMainMenu()
    {
        Enemy enemy = Start("Wolf");
        int raised = 0;
        // Event_EnemyDeath is static, so the handler is removed before the test ends.
        FightManager.voidDelegate count = () => raised++;
        FightManager.Event_EnemyDeath += count;

        // One call kills the 30 HP Wolf, and the EnemyAttack after it must start nothing.
        PlayerHeart.Instance.PlayerAttack(3);
        FightManager.Event_EnemyDeath -= count;
        enemy.EnemyAttack();

        Assert.Equal(1, raised);
        Assert.True(enemy.GetComponent<Animator>().GetBool("DeathTrigger"));
        Assert.True(enemy.Particle.activeSelf);
        Assert.False(enemy.ifAttacking);
        // The menu scene loads between 2.9 and 3.1 s after death.
        Engine.Seconds(2.9f);
        Assert.Null(Engine.LoadedScene);
        Engine.Seconds(0.2f);
        Assert.Equal(0, Engine.LoadedScene);
    }

    [Fact]
    public void SparingNeedsMercyThenStopsTheEnemyAndLoadsTheMainMenu()
    {
        Enemy enemy = Start("Wolf");
        Assert.False(enemy.ifFinishMercy());
        enemy.curMercyActPoint = enemy.enemyData.NeedMercyActPoint;
        Assert.True(enemy.ifFinishMercy());
        enemy.EnemyAttack();

        // Sparing during an attack shows a yellow particle burst, clears the bullets within 1.1 s
        // and loads scene 0 about three seconds later.
        enemy.EnemyMercy();

        Assert.Equal(Color.yellow, enemy.Particle.GetComponent<ParticleSystem>().main.startColor);
        Assert.True(enemy.Particle.activeSelf);
        Engine.Seconds(1.1f);
        Assert.Empty(Bullets());
        Engine.Seconds(2);
        Assert.Equal(0, Engine.LoadedScene);
    }

    [Fact]
    public void ItemToolWorksOnEachEnemyInItsOwnWay()
    {
        // The item tool works differently for each enemy: it finishes the Wolf's mercy, drops TV
        // to 0.1 HP and makes CloudMusic's next attack show a fixed line with bullets that deal 0
        // damage.
        Enemy wolf = Start("Wolf");
        wolf.EnemyWowTool();
        Assert.True(wolf.ifFinishMercy());

        Enemy tv = Start("TV");
        tv.EnemyWowTool();
        Assert.Equal(0.1f, tv.curHP);

        Enemy cloudMusic = Start("CloudMusic");
        cloudMusic.EnemyWowTool();
        cloudMusic.EnemyAttack();
        Engine.Seconds(1.3f);
        Assert.Equal("(你没有听清楚说了些什么)", DialogueImageUI.Instance.showtext.text);
        Assert.NotEmpty(Bullets());
        Assert.All(Bullets(), b => Assert.Equal(0, b.damage));
    }
}
