public class RateUsPopupData
{
    
}
