/*
 * Each time the object is enabled, it moves as a rocket under the first LastRaw entry, destroying
 * one column item per frame while it moves. When time runs out it destroys any items left, finds
 * matches and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rocket : MonoBehaviour
{

    private void OnEnable()
    {
        // instantiation at the begining
        transform.SetParent(LevelManager.THIS.LastRaw[0].transform);
        transform.localPosition = new Vector3(LevelManager.THIS.rocketXPos[0], LevelManager.THIS.rocketYPos, -3);

        // Start and end share X and Z, so only local Y moves, to maxCols + 1.
        StartCoroutine(RocketMoving(new Vector3(LevelManager.THIS.rocketXPos[0], LevelManager.THIS.maxCols + 1, -3), 0.8f));
    }

    private IEnumerator RocketMoving(Vector3 _endLocalposition, float _time)
    {
        Vector3 _startLocalposition = transform.localPosition;
        float timePassed = 0f;

        Square square = LevelManager.THIS.GetSquare(0, 1, false);
        List<Item> itemsList = LevelManager.THIS.GetColumn(square.col);
        itemsList.Reverse();
        int counter = 0;

        // The start point never updates, so the distance test is fixed: the loop runs until time
        // is up unless the two points start within 0.05.
        while (Vector2.Distance(_startLocalposition, _endLocalposition) > 0.05f && timePassed < _time)
        {
            timePassed = timePassed + Time.deltaTime;
            // With _time 0.8 and a 0.016 second frame, each frame moves about 2 percent of the
            // way.
            float percentageComplete = timePassed / _time;
            transform.localPosition = Vector3.Lerp(_startLocalposition, _endLocalposition, percentageComplete);
            yield return null;

            //creating column destroy
            try
            {
                // If the index runs past the list or DestroyItem throws, the empty catch keeps
                // counter unchanged, so that item is retried next frame.
                itemsList[counter].DestroyItem(true, string.Empty, false, false);
                counter++;
            }
            catch
            {

            }
        }

        // Clears what the flight left when _time held fewer frames than the column has items.
        for (; counter < itemsList.Count; counter++)
        {
            try { itemsList[counter].DestroyItem(true, string.Empty, false, false); } catch { }
        }

        transform.localPosition = _endLocalposition;
        LevelManager.THIS.FindMatches();
        // Deactivating lets OnEnable restart the full flight on the next enable.
        gameObject.SetActive(false);
    }

}
