using Xunit;

/// <summary>
/// AbilityData's cooldown and periodic trigger, through small abilities that only count their
/// uses (no magic cost, so no game data is needed).
/// </summary>
public class AbilitiesTests
{
	private class CountingAbility : AbilityData
	{
		private ABILITY_TYPE _type;
		public int uses;

		public CountingAbility(ABILITY_TYPE pType, float pCooldown) : base(0f, pCooldown)
		{
			_type = pType;
		}
		public override ABILITY_TYPE type() { return _type; }
		protected override string _descriptionId() { return "abil_test"; }
		public override void useAbility()
		{
			base.useAbility();
			uses++;
		}
	}

	[Fact]
	public void ActiveAbilityStaysOnCooldownUntilItRunsOut()
	{
		CountingAbility ability = new CountingAbility(ABILITY_TYPE.ACTIVE, 4f);
		Assert.Equal(0f, ability.cooldown);

		ability.useAbility();
		Assert.Equal(4f, ability.cooldown);
		Assert.Equal(1f, ability.cooldownPer);

		ability.update(3f);
		Assert.True(ability.cooldown > 0f);

		ability.update(1.5f);
		Assert.Equal(0f, ability.cooldown);
		Assert.Equal(0f, ability.cooldownPer);
		// An active ability never uses itself.
		Assert.Equal(1, ability.uses);
	}

	[Fact]
	public void PeriodicAbilityTriggersOncePerPeriod()
	{
		CountingAbility ability = new CountingAbility(ABILITY_TYPE.PERIODIC, 2f);
		ability.onEquip();

		ability.update(1.5f);
		Assert.Equal(0, ability.uses);

		ability.update(0.5f);
		Assert.Equal(1, ability.uses);
		Assert.Equal(2f, ability.cooldown);

		ability.update(1.9f);
		Assert.Equal(1, ability.uses);

		ability.update(0.2f);
		Assert.Equal(2, ability.uses);
	}
}
