/*
 * Plays a chosen strumming pattern on the instrument's strings as a repeating coroutine. SetIndex
 * picks the pattern and hooks its view's press to Press, which toggles or switches the active view
 * and restarts Attack. Attack steps through the pattern's actions and starts Play for each
 * action's strings, then waits a tempo-based delay. Every restart calls StopAllCoroutines first,
 * so only one Attack runs and any running Play stops too.
 */
using Data.Attacks;
using Helpers;
using Managers;
using Panels;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class AttackStrunsManager : MonoBehaviour
{
    [Inject] private AttacksData _attacks;
    [SerializeField] private InstrumentManager _instrumentManager;
    [SerializeField] private AttackView _lastAttackView;
    [SerializeField] private List<AttackView> _attackViews;
    [SerializeField] private AudioSource _source;

    [SerializeField] private AudioSource[] _audioSources;
    /// <summary>
    /// Selects both the view to hook up and the pattern Attack plays, so SetIndex must run before a
    /// press.
    /// </summary>
    private int _index=0;
    public void SetIndex(int index)
    {
        _index = index;
        _attackViews[_index].InitiliazeAttack(Press);
        Debug.Log(_index);
    }
    private void Press(AttackView attackView)
    {
        // Pressing the active view again stops playback if Toggle returns false; otherwise it
        // falls through and restarts.
        if(attackView==_lastAttackView)
        {
           if(!_lastAttackView.Toogle())
           {
                StopAllCoroutines();
                return;   
           }
        }
        else
        {
            attackView.OnAttack();
            if(_lastAttackView!=null)
            {
                _lastAttackView.OffAttack();
            }
            _lastAttackView=attackView;
        }
        StopAllCoroutines();
        StartCoroutine(Attack());
    }


    public IEnumerator Attack()
    {
        // Index 3 is the mute pattern: it silences, switches its view off and ends at once.
        if(_index==3)
        {
            PlayMute();
            _attackViews[_index].OffAttack();
            yield break;
        }

        int tempo = _attacks.DefaultTemp;
        // Wait is (Delay/8)/(tempo/240); with tempo 120 and Delay 4 that is 0.5/0.5 = 1 second.
        float bpm = tempo / 240.0f;

        List<ActionData> actions = _attacks.Perebors[_index].Actions;
        // The pattern loops 100 times and then the coroutine ends.
        for (int j = 0; j < 100; j++)
        {
            for(int i = 0; i < actions.Count; i++)
            {
                // Each action's type id must exist in Types.
                ActionType actionType = _attacks.Types.Find(a => a.Uid == actions[i].ActionType);
                // An "X" action silences first but still plays its strings and delay afterwards.
                if (actionType.Uid == "X")
                {
                    StopAllAudioSources();
                    PlayMute();
                    yield return new WaitForSeconds(0.05f);
                }

                int[] strings = actionType.Strings;
                StartCoroutine(Play(strings));
                float delay = actions[i].Delay / 8f;
                float time = delay / bpm;
                yield return new WaitForSeconds(time);
            }
        }
    }


    private IEnumerator Play(int[] strings)
    {
        var strunlist=_instrumentManager._strunList;

        for (int i = 0; i < strings.Length; i++)
        {
            strunlist[strings[i]].Play(i);
            // TimeString is in milliseconds and sets the gap between consecutive strings.
            yield return new WaitForSeconds(_attacks.TimeString / 1000f);
        }
    }
    private void PlayMute()
    {
        AndroidNativeAudio.pauseAll();

        int soundIndex = SamplePooling.paths[45];
        int id = AndroidNativeAudio.play(soundIndex, 1, -1, 1, 0, 1);
        AndroidNativeAudio.stop(id);

        Debug.Log("AAAA: PLAY MUTE");
    }
    private void StopAllAudioSources()
    {
        // Searches the scene on each call and replaces the serialized array.
        _audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in _audioSources)
        {
            audioS.Stop();
        }
    }






}
