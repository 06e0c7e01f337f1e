//a particle entity is a particle instance
//the def is meant to hold data related to a particle system instance 
public class ParticleEntityDef 
{
	//properties
	public PARTICLE_TYPE particleType;
	public float dur;
	public bool doDelete;

	//constructor
	public ParticleEntityDef(PARTICLE_TYPE pType, float pDur = -1)
	{
		this.particleType = pType;
		// Durations of zero or less, including the default -1, are never counted down.
		this.dur = pDur;

		this.doDelete = false;
	}

	/// <summary>
	/// Because of that, update never sets doDelete for those durations.
	/// </summary>
	public void update(float dt)
	{
		//only particles with positive duration times get updated
		if(this.dur > 0)
		{
			this.dur -= dt;

			//if our duration ran out delete this particle
			if(this.dur <= 0)
				this.doDelete = true;
		}
	}
}
