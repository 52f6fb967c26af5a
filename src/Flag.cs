using UnityEngine;


/// <summary>
/// All flags live in one uint, so only bit positions 0 to 31 are usable. T is meant to be an enum
/// whose values are bit positions. The constructor's member gives the enum type and, in GetFlags,
/// the array length.
/// </summary>
public class Flag <T> where T : System.IConvertible
{
	private uint flag;	//フラグ値
	private T temp;		//中身を見る用
	private uint BASE_FLAG = 1;

	public Flag( T arg_flag_max )
	{
		temp = arg_flag_max;
	}
	
	/// <summary>
	/// Errors the check.
	/// ビットの位置がおかしいかどうか
	/// </summary>
	/// <returns><c>true</c>, if check was errored, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	private bool ErrorCheck( T num )
	{
		//NOTE: int型の最大値を超えた時用（0~31bitまで)
		int limit = sizeof( int ) * 8;
		
		//最大値を超えていたら
		if(num.ToInt32( null ) >= limit )
		{
			// true means the position is unusable: 32 or more, or negative.
			return true;
		}
		
		//負の値かどうか
		if(num.ToInt32( null ) < 0 )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Ons the flag.
	/// フラグ処理
	/// </summary>
	public void OnFlag( T num )
	{
		//ビットの位置がおかしくなかったら
		if( !ErrorCheck( num ) )
		{
			//フラグを立てる
			flag = flag | ( BASE_FLAG << (num.ToInt32( null ) & 31) );
		}
		else
		{
			// Out-of-range positions are only logged, and flag is left unchanged.
			Debug.LogWarning( "Not able to turn ON the " + num );
		}
	}
	
	/// <summary>
	/// Offs the flag.
	/// OFF処理
	/// </summary>
	public void OffFlag( T num )
	{
		//ビットの位置がおかしくなかったら
		if( !ErrorCheck( num ) )
		{
			//フラグを落とす
			flag = flag & ~( BASE_FLAG << (num.ToInt32( null ) & 31) );
		}
		else
		{
			Debug.LogWarning( "Not able to turn OFF the " + num );
		}
	}
	
	/// <summary>
	/// Sets the flag.
	/// 指定されたフラグを立てる関数
	/// </summary>
	public void SetFlag( T num, bool arg_flag )
	{
		//もしも、to_true ならONにする
		if( arg_flag )
		{
			//ビットの位置がおかしくなかったら
			if( !ErrorCheck( num ) )
			{
				//フラグを立てる
				flag = flag | ( BASE_FLAG << (num.ToInt32( null ) & 31) );
			}
		}
		//to_falseならOFF
		else
		{	
			//ビットの位置がおかしくなかったら
			if( !ErrorCheck( num ) )
			{
				//フラグを落とす
				flag = flag & ~( BASE_FLAG << (num.ToInt32( null ) & 31) );
			}
		}
	}
	
	/// <summary>
	/// Sets the flag.
	/// すべてのフラグを立てる
	/// </summary>
	public void SetFlag( bool arg_flag )
	{
		//tempの要素数を調べる
		string[] array_num = System.Enum.GetNames( temp.GetType() );
		
		//tempの値を調べる
		System.Array value = System.Enum.GetValues( temp.GetType() );
		
		// Stops one short, so the last member in value order is never set.
		for( int i = 0; i < array_num.Length - 1; ++i )
		{
			SetFlag( (T)value.GetValue( i ), arg_flag );
		}
	}
	
	/// <summary>
	/// Gets the flag.
	/// 指定されたフラグを返す
	/// </summary>
	public bool GetFlag( T num )
	{
		//ビットの位置がおかしくなかったら
		if( (flag & ( BASE_FLAG << (num.ToInt32( null )))) != 0  && !ErrorCheck( num ) )
		{
			// Reached only for positions 0 to 31. C# masks a uint shift count to 5 bits, so
			// without the range check position 33 would read bit 1.
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Gets the flags.
	/// 全てのフラグを取ってくる
	/// </summary>
	public bool[] GetFlags()
	{
		//初期値を代入する
		bool[] flag = new bool[temp.ToInt32( null )];
			
		//tempの値を調べる
		System.Array value = System.Enum.GetValues( temp.GetType() );

		// Length comes from the given member's numeric value, and every slot is filled. Slot i
		// matches bit i only when the values run 0, 1, 2, ...
		for( int i = 0; i < flag.Length; ++i )
		{
			flag[i] = GetFlag( (T)value.GetValue( i ) );
		}
		
		return flag;
	}
	
	/// <summary>
	/// Shows the flag.
	/// フラグ名とBool値を表示させる
	/// </summary>
	public void ShowFlag( T num )
	{
	    Debug.Log( num.GetType().Name + "." + num.ToString() + ": " + GetFlag( num ) );
	}
	
	/// <summary>
	/// Shows all flag.
	/// すべて表示させる
	/// </summary>
	public void ShowAllFlag()
	{
		//tempの要素数を調べる
		string[] array_num = System.Enum.GetNames( temp.GetType() );
		
		//tempの値を調べる
		System.Array value = System.Enum.GetValues( temp.GetType() );
		
		// The same one-short bound as SetFlag, so the last member is not shown.
		for( int i = 0; i < array_num.Length - 1; ++i )
		{
			Debug.Log( temp.GetType().Name + "." + array_num[ i ] + ": " + GetFlag( (T)value.GetValue( i ) ) );
		}
	}
}
