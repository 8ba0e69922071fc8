/*
 * Holds the player's survival stats, instrument damage, resource counts and experience in static
 * fields that every caller shares. One component instance resets these in Awake and drains food
 * and water on a one-second clock that runs only when not paused. The Add methods clamp to the
 * start values and to 0, and food or water reaching 0 sets health to 0. Resources are kept both in
 * named fields and in resoursesCount, and each setter updates both. Awake must run before the
 * static methods are used, because the arrays are null until then.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    static private int health;
    static private int food;
    static private int water;

    static private int instrument;

    static private int damage;
    static private int[] damages;

    static private int trees;
    static private int rocks;
    static private int abstractRes; 
    static private int coal;
    static private int iron;

    static private int[] resoursesCount;

    static private int exp;

    static int startHealth = 20;
    static int startFood = 10;
    static int startWater = 10;

    private float t = 0;
    private int timer = 0;

    Pause pause;

    /// <summary>
    /// Every new instance resets the shared stats. The start values are not reset, so values given
    /// to the SetStart methods carry over.
    /// </summary>
    void Awake()
    {
        health = startHealth;
        food = startFood;
        water = startWater;
        trees = 2;
        rocks = 2;
        abstractRes = 0;
        coal = 2;
        iron = 2;

        resoursesCount = new int[5];

        resoursesCount[0] = trees;
        resoursesCount[1] = rocks;
        resoursesCount[2] = abstractRes;
        resoursesCount[3] = coal;
        resoursesCount[4] = iron;

        instrument = 0;
        damage = 6;
        timer = 0;


        // damages is indexed by instrument 0 to 2, and damage starts at damages[0].
        damages = new int[] { 6, 2, 3};

        exp = 0;

        pause = Camera.main.GetComponent<Pause>();
    }

    // Update is called once per frame
    void Update()
    {
        // t grows only while not paused. timer counts whole seconds; water drops every 60 and food
        // every 30, so both drop at 60.
        if (!pause.GetPause())
            t += Time.deltaTime;

        // t is set back to 0 rather than reduced by 1, so any fraction past one second is dropped.
        // Starting at 10 food, food reaches 0 after about 300 s, which zeroes health and calls
        // Death.
        if(t >= 1)
        {
            timer ++;
            t = 0;

            if ( timer % 60 == 0)
            {
                AddWater(-1);
                if (GetHealth() <= 0)
                {
                    GetComponent<PlayerMove>().Death();
                }
            }
            
            if(timer % 30 == 0)
            {
                AddFood(-1);
                if(GetHealth() <= 0)
                {
                    GetComponent<PlayerMove>().Death();
                }
            }
        }
    }



    static public void SetHealth(int h)
    {
        health = h;
    }
    static public void SetFood(int f)
    {
        food = f;
    }
    static public void SetWater(int w)
    {
        water = w;
    }
    static public void SetStartHealth(int h)
    {
        startHealth = h;
    }
    static public void SetStartFood(int f)
    {
        startFood = f;
    }
    static public void SetStartWater(int w)
    {
        startWater = w;
    }


    static public int GetHealth()
    {
        return health;
    }
    static public int GetFood()
    {
        return food;
    }
    static public int GetWater()
    {
        return water;
    }
    static public int GetStartHealth()
    {
        return startHealth;
    }
    static public int GetStartFood()
    {
        return startFood;
    }
    static public int GetStartWater()
    {
        return startWater;
    }



    /// <summary>
    /// Health stays in 0 to startHealth; for example, with startHealth 20, 19 plus 5 gives 20.
    /// </summary>
    static public void AddHealth( int h)
    {
        health += h;

        if(health > startHealth)
        {
            health = startHealth;
        }
        if(health < 0)
        {
            health = 0;
        }
    }
    /// <summary>
    /// Food at or below 0 also sets health to 0, which the next Update check turns into death.
    /// </summary>
    static public void AddFood(int f)
    {
        food += f;

        if(food > startFood)
        {
            food = startFood;
        }
        if(food <= 0)
        {
            food = 0;
            health = 0;
        }
    }
    static public void AddWater(int w)
    {
        water += w;

        if(water > startWater)
        {
            water = startWater;
        }
        if(water <= 0)
        {
            water = 0;
            health = 0;
        }
    }



    /// <summary>
    /// Values outside 0 to 2 change the instrument but keep the previous damage.
    /// </summary>
    static public void SetInstrument(int i)
    {
        instrument = i;
        switch (i)
        {
            case 0:
                damage = damages[0];
                break;
            case 1:
                damage = damages[1];
                break;
            case 2:
                damage = damages[2];
                break;
        }
    }
    static public int GetInstrument()
    {
        return instrument;
    }
    /// <summary>
    /// Writing into damages as well means a later SetInstrument back to this instrument restores
    /// the new value.
    /// </summary>
    static public void SetDamage(int d)
    {
        damage = d;
        damages[GetInstrument()] = d;
    }
    static public int GetDamage()
    {
        return damage;
    }



    static public void SetTree(int t)
    {
        trees = t;
        resoursesCount[0] = t;
    }
    static public int GetTree()
    {
        return trees;
    }
    static public void AddTree(int t)
    {
        trees += t;
        resoursesCount[0] += t;
    }

    static public void SetRock(int r)
    {
        rocks = r;
        resoursesCount[1] = r;
    }
    static public int GetRock()
    {
        return rocks;
    }
    static public void AddRock(int r)
    {
        rocks += r;
        resoursesCount[1] += r;
    }

    static public void SetAbstractRes(int a)
    {
        abstractRes = a;
        resoursesCount[2] = a;
    }
    static public int GetAbstractRes()
    {
        return abstractRes;
    }
    static public void AddAbstractRes(int a)
    {
        abstractRes += a;
        resoursesCount[2] += a;
    }

    static public void SetCoal(int c)
    {
        coal = c;
        resoursesCount[3] = c;
    }
    static public int GetCoal()
    {
        return coal;
    }
    static public void AddCoal(int c)
    {
        coal += c;
        resoursesCount[3] += c;
    }

    static public void SetIron(int i)
    {
        iron = i;
        resoursesCount[4] = i;
    }
    static public int GetIron()
    {
        return iron;
    }
    static public void AddIron(int i)
    {
        iron += i;
        resoursesCount[4] += i;
    }

    /// <summary>
    /// The live array is returned, so any writes by callers change the shared counts.
    /// </summary>
    static public int[] GetResourses()
    {
        return resoursesCount;
    }

    static public void SetExp(int e)
    {
        exp = e;
    }

    /// <summary>
    /// An id outside 0 to 4 throws at the array access before the switch runs.
    /// </summary>
    static public void AddResourse(int resId, int count)
    {
        resoursesCount[resId] += count;
        switch(resId)
        {
            case 0:
                trees += count;
                break;
            case 1:
                rocks += count;
                break;
            case 2:
                abstractRes += count;
                break;
            case 3:
                coal += count;
                break;
            case 4:
                iron += count;
                break;
        }
    }

    static public int GetResourse(int resId)
    {
        return resoursesCount[resId];
    }

    static public int GetExp()
    {
        return exp;
    }

    static public void AddExp(int e)
    {
        exp += e;
    }
}
