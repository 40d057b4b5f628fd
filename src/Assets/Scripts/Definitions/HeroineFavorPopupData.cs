/*
 * Holds four integers, From, To, LimitLow and Limit, all set by its single constructor, with no
 * behaviour of its own.
 */
namespace Obmelia.PlayScene.CommonUI
{
    public struct HeroineFavorPopupData
    {
        public int From, To;
        public int LimitLow;
        public int Limit;

        public HeroineFavorPopupData(int from, int to, int limitLow, int limit)
        {
            From = from;
            To = to;
            LimitLow = limitLow;
            Limit = limit;
        }
    }
}
