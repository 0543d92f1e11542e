/*
 * Holds a melody as parallel arrays of note numbers and start times, built either from an int
 * array on a fixed grid or from a space-separated string with per-note durations. Both BuildSong
 * overloads first count the sounding notes to size the arrays, then fill them over repeat passes,
 * skipping rests but letting them advance time. The constructor fills a static table that maps
 * duration codes to beat multipliers; all instances share it, and only the string overload uses
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Song {

    public string Name;
    public int[] Notes;
    /// <summary>
    /// Time4Note[k] is the start time of Notes[k], in the units of dt; the two arrays always share
    /// a length.
    /// </summary>
    public float[] Time4Note;

	// Use this for initialization
	public Song () {
        // Filled once per process; later instances find a non-null table and skip this. Key 1 is
        // one beat, 2 and 4 are two and four beats, -2 and -4 are half and quarter beats, and 15,
        // 75 and 25 are 1.5, 0.75 and 0.25 beats.
        if (timeDict == null) {
            timeDict = new Dictionary<int, float>();
            timeDict.Add(1, 1.0f);
            timeDict.Add(2, 2.0f);
            timeDict.Add(4, 4.0f);
            timeDict.Add(-2, 0.5f);
            timeDict.Add(-4, 0.25f);
            timeDict.Add(15, 1.5f);
            timeDict.Add(75, 0.75f);
            timeDict.Add(25, 0.25f);
        }

    }

    public void BuildSong(int[] noteIn, float dt, int repeat = 1)
    {
        int num = 0;

        for (int i = 0; i < noteIn.Length; i++)
        {
            if (noteIn[i] != 0) { num++; }
        }
        Notes = new int[num * repeat];
        Time4Note = new float[num * repeat];
        int index = 0;
        for (int j = 0; j < repeat; j++)
        {
            for (int i = 0; i < noteIn.Length; i++)
            {
                if (noteIn[i] == 0)
                {
                    continue;
                }
                Notes[index] = noteIn[i];
                // Time is the slot index across all passes times dt, so rests keep their slot.
                // Example: {3,0,5} with dt 0.5 and repeat 2 gives Notes 3,5,3,5 at times 0, 1.0,
                // 1.5 and 2.5.
                Time4Note[index] = (j * noteIn.Length + i) * dt;
                index++;
            }
        }


    }


    static Dictionary<int, float> timeDict = null;
    public void BuildSong(string NoteString, float dt, int repeate = 1)
    {
        // Tokens look like note, note:code or a_b; consecutive spaces produce empty tokens, which
        // both passes skip.
        string[] noteInList = NoteString.Split(new char[] { ' ' });
        int num = 0;

        for (int i = 0; i < noteInList.Length; i++)
        {
            if (noteInList[i].Length > 0)
            {
                // A paired token a_b always yields two notes, and any other token counts only when
                // the note before ':' is nonzero; a non-numeric note throws FormatException here.
                if (noteInList[i].Contains("_"))
                {
                    num += 2;
                }
                else if (int.Parse(noteInList[i].Split(':')[0]) != 0)
                {
                    num += 1;
                }
            }

        }


        Notes = new int[num * repeate];
        Time4Note = new float[num * repeate];

        int index = 0;
        // Not reset between repeats, so each pass continues where the previous one ended.
        float timeAccu = 0;
        for (int j = 0; j < repeate; j++)
        {
            for (int i = 0; i < noteInList.Length; i++)
            {
                if (noteInList[i].Length == 0)
                {
                    continue;
                }

                string[] timeNote = noteInList[i].Split(new char[] { ':' });
                if (timeNote.Length < 1)
                {
                    continue;
                }

                string noteString = timeNote[0];
                // A bare note defaults to code 1, which is one beat.
                string timeString = timeNote.Length == 1 ? "1" : timeNote[1];

                // Both halves of a pair share one beat, dt/2 each, and any duration code after ':'
                // is ignored. Example: "1:2 0 3_5" with dt 0.4 gives Notes 1,3,5 at times 0, 1.2
                // and 1.4.
                if (noteString.Contains("_"))
                {
                    string[] noteParts = noteString.Split(new char[] { '_' });
                    int note1 = int.Parse(noteParts[0]);
                    int note2 = int.Parse(noteParts[1]);

                    Notes[index] = note1;
                    Time4Note[index] = timeAccu;
                    index++;
                    timeAccu += dt * 0.5f;

                    Notes[index] = note2;
                    Time4Note[index] = timeAccu;
                    index++;
                    timeAccu += dt * 0.5f;
                }
                else
                {
                    int note = int.Parse(noteString);
                    // A code missing from timeDict makes the lookups below throw
                    // KeyNotFoundException.
                    int time = int.Parse(timeString);

                    if (note == 0)
                    {
                        //如果是空拍，则在时间上累计，直接进行下次计算
                        timeAccu += dt * timeDict[time];
                    }
                    else
                    {
                        Notes[index] = note;
                        Time4Note[index] = timeAccu;
                        index++;
                        timeAccu += dt * timeDict[time];
                    }
                }
            }
        }
    }
}
