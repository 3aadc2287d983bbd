using UnityEngine;

public class ShuffleBag
{
	// the marbles in the bag
	private bool[] _bag;
	
	// point to current index
	private int _currentIndex;
	
	/// <summary>
	/// Example: bagSize 10 and percentage 30 give 3 true marbles out of 10.
	/// </summary>
	public ShuffleBag(int bagSize, int percentage)
	{	
		int numMarbles = (int)((float)bagSize * percentage / 100f);
	
		// On an invalid count the bag is never allocated, so Next must not be called on this
		// instance.
		if (numMarbles < 0 || numMarbles > bagSize)
		{
			Debug.Log("[ShuffleBag]: Got invalid number of marbles(" + numMarbles + ") for shufflebag of size " + bagSize);
			return;
		}
		
		_bag = new bool[bagSize];
		for(int boolIndex = 0; boolIndex < _bag.Length; ++boolIndex)
		{
			_bag[boolIndex] = boolIndex < numMarbles;
		}
		
		//shuffle
	    Shuffle();
		
		// point to the first element in array
		_currentIndex = 0;
	}
	
	/// <summary>
	/// Returns the current marble, then advances. Every full pass through the bag is one shuffled
	/// arrangement, so each bagSize draws hold exactly numMarbles trues.
	/// </summary>
	public bool Next()
	{
		// remember current element
		var currentValue = _bag[_currentIndex];
		
		//switch it to point to the next value, and 
		//if it's at the real end, shuffle it
		++_currentIndex;
		if (_currentIndex >= _bag.Length)
		{
			_currentIndex = 0;
			
            //shuffle it		
            Shuffle();
		}
		
		// return marble
		return currentValue;
	}

	private void Shuffle()
	{
        // shuffles indexes
        var tmpValue = default(bool);
        var indexOfSwap = 0;

        // Walks the array from the end, swapping each slot with a random one up to it (itself
        // included, since integer Random.Range excludes its max).
        for (var srcIndex = _bag.Length - 1; srcIndex > 0; --srcIndex)
        {
            indexOfSwap = Random.Range(0,srcIndex + 1);
            tmpValue = _bag[srcIndex];
            _bag[srcIndex] = _bag[indexOfSwap];
            _bag[indexOfSwap] = tmpValue;
        }

        for (var srcIndex = _bag.Length - 1; srcIndex > 0; --srcIndex)
        {
            indexOfSwap = Random.Range(0, srcIndex + 1);
            tmpValue = _bag[srcIndex];
            _bag[srcIndex] = _bag[indexOfSwap];
            _bag[indexOfSwap] = tmpValue;
        }
	}
	
	private void Print()
	{
		foreach(bool marble in _bag)
		{
			Debug.Log(marble);
		}
	}
}
