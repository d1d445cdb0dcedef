/*
 * Lays out the exercise stage: a fixed grid of obstacles at init, then a ring of enemies and a
 * distant obstacle when started. Above level 10 from SortieManager, a second phase waits for the
 * field to clear, the player to leave the centre and a new obstacle to go. It then spawns a large
 * wave of rings centred on (0, -1000).
 */
using System.Collections;
using UnityEngine;

public class EnemyField0 : EnemyField
{
    protected override void EnemyInitialize()
    {
        for (int y = 0; y < 4; y++)
        {
            // Rows and columns sit at -150, -50, 50 and 150, giving 16 obstacles of type 3.
            float posy = y * 100 - 150;

            for (int x = 0; x < 4; x++)
            {
                float posx = x * 100 - 150;
                itsDeployObstacle(3, new Vector2(posx, posy), 0f);
            }
        }
    }

    protected override IEnumerator EnemySequence()
    {
        yield return null;//prevent sending message before initializing.

        float angle;
        Vector2 RespawnPos;
        Vector3 PatrolPos;

        for (int i= 0; i<18; i++)
        {
            // 18 steps of 20 degrees close the circle; e.g. i 9 gives 180 degrees and a base point
            // of (0, -320).
            angle = i * 20 * Mathf.Deg2Rad;
            float baseX = Mathf.Sin(angle) * 320f;
            float baseY = Mathf.Cos(angle) * 320f;

            // Spawn points jitter by up to 5 units, while the patrol point keeps the exact ring
            // position.
            RespawnPos = new Vector2(baseX + Random.Range(-5f,5f), baseY+Random.Range(-5f,5f));
            PatrolPos = new Vector3(baseX, baseY, 10f);
            itsDeployEnemy(0, RespawnPos, PatrolPos, Random.Range(0f, 360f), 0f);
        }

        //the boss obstacle
        itsDeployObstacle(0, new Vector2(0f, 1000f), -14f);

        if (10 < SortieManager.RefLongLevel())
        {
            yield return new WaitForSeconds(30f);
            // Waits at least 30 s, then until no EnemyBody remains.
            while (GameObject.FindWithTag("EnemyBody"))
            {
                yield return new WaitForSeconds(1f);
            }

            while (true)
            {
                // Polls each second until at most one ObstacleBody remains, destroying it if
                // exactly one is left.
                GameObject[] theObstacleArray = GameObject.FindGameObjectsWithTag("ObstacleBody");
                if(theObstacleArray == null)
                {
                    break;
                }else if(theObstacleArray.Length == 1)
                {
                    Destroy(theObstacleArray[0]);
                    break;
                }else if(theObstacleArray.Length == 0)
                {
                    break;
                }
                yield return new WaitForSeconds(1f);
            }

            Transform thePlayerTransform = GameObject.FindWithTag("Player").transform;
            // Measured from the world origin, so the obstacle at (0, 0) is placed only once the
            // player is at least 45 units away.
            while(thePlayerTransform.position.magnitude < 45f)
            {
                yield return new WaitForSeconds(0.1f);
            }
            itsDeployObstacle(4, new Vector2(0f, 0f), -0.5f);
            yield return new WaitForSeconds(2f);
            // Then waits until no ObstacleBody remains at all.
            while (GameObject.FindWithTag("ObstacleBody"))
            {
                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(0.5f);
            // The wave is built around (itsCenterX, itsCenterY), i.e. (0, -1000), with frame
            // breaks between batches.
            itsDeployEnemy(74, new Vector2(itsCenterX, itsCenterY), new Vector3(itsCenterX, itsCenterY, 250f), 0f, 14f);
            yield return null;
            for (int i = 0; i < 36; i++)
            {
                // 36 steps of itsPi18 (10 degrees), at radii 380 and 500.
                angle = i * itsPi18;
                float baseX = Mathf.Sin(angle) * 380f + itsCenterX;
                float baseY = Mathf.Cos(angle) * 380f + itsCenterY;

                itsDeployEnemy(54, new Vector2(baseX, baseY), new Vector3(baseX, baseY, 0f), 0f, 0f);
            }
            for (int i = 0; i < 36; i++)
            {
                angle = i * itsPi18;
                float baseX = Mathf.Sin(angle) * 500f + itsCenterX;
                float baseY = Mathf.Cos(angle) * 500f + itsCenterY;

                itsDeployEnemy(15, new Vector2(baseX, baseY), new Vector3(baseX, baseY, 0f), 0f, 0f);
            }
            for (int i = 0; i < 12; i++)
            {
                // 12 steps of 30 degrees offset by 15; e.g. i 3 gives 105 degrees, about (676,
                // -1181).
                angle = i * itsPi06 + itsPi12;
                float baseX = Mathf.Sin(angle) * 700f + itsCenterX;
                float baseY = Mathf.Cos(angle) * 700f + itsCenterY;

                itsDeployEnemy(70, new Vector2(baseX, baseY), new Vector3(baseX, baseY, 0f), 0f, 0f);
            }
            yield return null;
            for (int i=0; i<120; i++)
            {
                // 120 steps of 3 degrees on a 2100 radius.
                angle = i * itsPi60;
                float baseX = Mathf.Sin(angle) * 2100f + itsCenterX;
                float baseY = Mathf.Cos(angle) * 2100f + itsCenterY;

                itsDeployEnemy(86, new Vector2(baseX, baseY), new Vector3(baseX, baseY, 0f), 0, 16f);
            }
            // The four corners sit 1280 units from the centre on each axis: -1000 - 1280 = -2280
            // and -1000 + 1280 = 280.
            itsDeployEnemy(38, new Vector2(-1280, -2280), new Vector3(-1280, -2280, 0f), UnityEngine.Random.Range(0f, 360f), 0f);
            itsDeployEnemy(38, new Vector2(1280, -2280), new Vector3(1280, -2280, 0f), UnityEngine.Random.Range(0f, 360f), 0f);
            itsDeployEnemy(38, new Vector2(-1280, 280), new Vector3(-1280, 280, 0f), UnityEngine.Random.Range(0f, 360f), 0f);
            itsDeployEnemy(38, new Vector2(1280, 280), new Vector3(1280, 280, 0f), UnityEngine.Random.Range(0f, 360f), 0f);
            yield return null;
            itsDeployEnemy(81, new Vector2(-50f, -400f), new Vector3(-50f, 0f, 250f), 0f, 0f);
            itsDeployEnemy(81, new Vector2(50f, -400f), new Vector3(50f, 0f, 250f), 0f, -1f);
            itsDeployEnemy(21, new Vector2(0f, -400f), new Vector3(0f, -400f, 0f), 0f, 0f);
        }
    }

    public override string GetFieldName()
    {
        return "Exercise Field";
    }

    private readonly float itsCenterX = 0f;
    private readonly float itsCenterY = -1000f;
    /// <summary>
    /// π/6, π/12, π/18 and π/60 radians, that is 30, 15, 10 and 3 degrees.
    /// </summary>
    private readonly float itsPi06 = 0.5f * Mathf.PI / 3f;
    private readonly float itsPi12 = 0.25f * Mathf.PI / 3f;
    private readonly float itsPi18 = 0.5f * Mathf.PI / 9f;
    private readonly float itsPi60 = 0.5f * Mathf.PI / 30f;
}
