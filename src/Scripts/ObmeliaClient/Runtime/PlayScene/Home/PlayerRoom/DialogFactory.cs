using System;
using System.Linq;

namespace Obmelia.UI.Window
{
    // The home's dialog lines, by table group and dialog: a row per interact value (the nap's is the time of day),
    // holding the question asked first and the line after it
    public static class DialogFactory
    {
        public class DialogData
        {
            public int InteractValue;
            public string FirstText, AfterText;
            public bool IsFirst;
        }

        static readonly (Data.TableGroupID group, DialogID id, int value, string first, string after)[] Table =
        {
            (Data.TableGroupID.CharacterPlayer, DialogID.HomeNap, (int)TimeID.Morning, "아침부터 낮잠을 잘까?", "한숨 자고 나니 개운하다."),
            (Data.TableGroupID.CharacterPlayer, DialogID.HomeNap, (int)TimeID.Noon, "낮잠을 잘까?", "한숨 자고 나니 개운하다."),
            (Data.TableGroupID.CharacterPlayer, DialogID.HomeNap, (int)TimeID.Afternoon, "낮잠을 잘까?", "한숨 자고 나니 개운하다."),
            (Data.TableGroupID.CharacterPlayer, DialogID.HomeNap, (int)TimeID.Evening, "잠깐 눈을 붙일까?", "한숨 자고 나니 개운하다."),
            (Data.TableGroupID.CharacterPlayer, DialogID.HomeNap, (int)TimeID.Night, "잠깐 눈을 붙일까?", "한숨 자고 나니 개운하다."),
        };

        // The row of the dialog whose interact value meets the condition: its first line, or the line after it
        public static DialogData GetSingleConditionData(Data.TableGroupID group, DialogID id, Func<int, bool> condition, bool isFirst = true)
        {
            var row = Table.First(r => r.group == group && r.id == id && condition(r.value));
            return new DialogData { InteractValue = row.value, FirstText = row.first, AfterText = row.after, IsFirst = isFirst };
        }

        public static string GetText(DialogData data) => data.IsFirst ? data.FirstText : data.AfterText;
    }

    public static class Data
    {
        public enum TableGroupID { CharacterPlayer }
    }
}
