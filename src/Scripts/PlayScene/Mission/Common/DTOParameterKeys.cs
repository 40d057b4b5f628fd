namespace PelleTec.Data
{
    // The cleaning tools a mission sets on a spot
    public enum DTOParameterKeys { BucketDto, BroomDto }
}
