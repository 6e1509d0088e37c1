/// <summary>
/// Runs the enemy's inherited state each frame through Enter, Update, Transition and Exit steps,
/// and does nothing while no enemy is set. The inherited enter flag makes a state's Enter run once,
/// on its first frame. When state differs after the Update and Transition calls, that state's Exit
/// runs in the same frame and enter is raised, so the new state's Enter runs on the next frame.
/// Init and Idle have no Exit step and Init has no Update. Dead has no Transition, so leaving Dead
/// depends on code outside this class.
/// </summary>
public class EnemyStateMachine : BaseEnemyStateMachine
{
	void Update()
	{
		Run();
	}
	void Run()
	{
		if (!enemy)
		{
			return;
		}

		switch (state)
		{
			case Enemy.State.Init:
				State_Init();
				break;
			case Enemy.State.Idle:
				State_Idle();
				break;
			case Enemy.State.Roam:
				State_Roam();
				break;
			case Enemy.State.Follow:
				State_Follow();
				break;
			case Enemy.State.Attack:
				State_Attack();
				break;
			case Enemy.State.Dead:
				State_Dead();
				break;
		}
	}
	void State_Init()
	{
		if (enter)
		{
			Init_Enter();
			enter = false;
		}

		if (state != Enemy.State.Init)
		{
			enter = true;
		}
	}
	void State_Idle()
	{
		if (enter)
		{
			Idle_Enter();
			enter = false;
		}
		Idle_Update();
		Idle_Transition();

		if (state != Enemy.State.Idle)
		{
			enter = true;
		}


	}
	void State_Roam()
	{
		if (enter)
		{
			Roam_Enter();
			enter = false;
		}

		Roam_Update();
		Roam_Transition();

		if (state != Enemy.State.Roam)
		{
			Roam_Exit();
			enter = true;
		}
	}
	void State_Follow()
	{
		if (enter)
		{
			Follow_Enter();
			enter = false;
		}

		Follow_Update();
		Follow_Transition();

		if (state != Enemy.State.Follow)
		{
			Follow_Exit();
			enter = true;
		}
	}
	void State_Attack()
	{
		if (enter)
		{
			Attack_Enter();
			enter = false;
		}
		Attack_Update();
		Attack_Transition();


		if (state != Enemy.State.Attack)
		{
			Attack_Exit();
			enter = true;
		}
	}
	void State_Dead()
	{
		if (enter)
		{
			Dead_Enter();
			enter = false;
		}
		Dead_Update();
		if (state != Enemy.State.Dead)
		{
			Dead_Exit();
			enter = true;
		}
	}
}
