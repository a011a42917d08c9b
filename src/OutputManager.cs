/*
 * Routes values to OutputNode components grouped by channel. Nodes register themselves, and
 * callers push a string, int, float or bool, or a bare trigger, to a channel, which forwards it to
 * each enabled node registered there. Each node is stored twice: in a dictionary keyed by channel
 * and in an array indexed by the channel's integer value. SetData picks one store by mUseHashmap.
 * Both containers are created in Awake, so registration must come after it.
 */
using System;
using System.Collections.Generic;

public class OutputManager : DRAVATROSingleManager<OutputManager>
{
	/// <summary>
	/// Both stores hold the same nodes per channel, since RegisterOutputNode fills the array first
	/// and then the dictionary.
	/// </summary>
	Dictionary<EOutputChannel, List<OutputNode>> mOutputNodes;
	List<OutputNode>[] mOutputNodeListArray;
	
	bool mUseHashmap = false;

	/// <summary>
	/// The values double as array indices from 0 to 23. Awake sizes the array as TWENTYTHREE+1, so
	/// a value added after TWENTYTHREE also needs that size changed, or indexing it throws.
	/// </summary>
	public enum EOutputChannel
	{
		ZERO,
		ONE,
		TWO,
		THREE,
		FOUR,
		FIVE,
		SIX,
		SEVEN,
		EIGHT,
		NINE,
		TEN,
		ELEVEN,
		TWELVE,
		THIRTEEN,
		FOURTEEN,
		FIVTEEN,
		SIXTEEN,
		SEVENTEEN,
		EIGHTEEN,
		NINETEEN,
		TWENTY,
		TWENTYONE,
		TWENTYTWO,
		TWENTYTHREE,
	}

	/// <summary>
	/// A node already in a channel's list is not added again, so registering twice leaves one
	/// entry. A channel seen for the first time gets a new one-element list.
	/// </summary>
	public void RegisterOutputNode(OutputNode node)
	{
		RegisterOutputNode2(node);

        if (mOutputNodes.ContainsKey(node.channel))
        {
            List<OutputNode> nodeList = mOutputNodes[node.channel];

            if (!nodeList.Contains(node))
            {
                nodeList.Add(node);
            }

            mOutputNodes[node.channel] = nodeList;
        }
        else
        {
            List<OutputNode> nodeList = new List<OutputNode>();
            nodeList.Add(node);
            mOutputNodes[node.channel] = nodeList;
        }
	}
	
	public void RegisterOutputNode2(OutputNode node)
	{
		int channel = (int)node.channel;
		
		if(mOutputNodeListArray[channel] != null)
		{
			List<OutputNode> nodeList = mOutputNodeListArray[channel];
			
            if (!nodeList.Contains(node))
            {
                nodeList.Add(node);
            }
		}
		else
        {
            List<OutputNode> nodeList = new List<OutputNode>();
            nodeList.Add(node);
            mOutputNodeListArray[channel] = nodeList;
        }
	}

	/// <summary>
	/// A channel with no registrations has a null array slot or no dictionary key and is skipped
	/// silently. Nodes whose component is disabled are passed over.
	/// </summary>
	public void SetData(EOutputChannel channel, string val)
    {
		if(mUseHashmap)
		{
			if (mOutputNodes.ContainsKey(channel))
			{
			    List<OutputNode> nodes = mOutputNodes[channel];
			
			    foreach (OutputNode node in nodes)
			    {
			        if(node.enabled)
			            node.SetData(val);
			    }
			}
		}else
		{
			int channelIndex = (int)channel;
			
			if(mOutputNodeListArray[channelIndex] != null)
			{
				List<OutputNode> nodes = mOutputNodeListArray[channelIndex];
				
			    for(int i=0;i<nodes.Count;++i)
			    {
			        if(nodes[i].enabled)
			            nodes[i].SetData(val);
			    }
			}
		}
    }

    public void SetData(EOutputChannel channel, int val)
    {
		if(mUseHashmap)
		{
			if (mOutputNodes.ContainsKey(channel))
			{
			    List<OutputNode> nodes = mOutputNodes[channel];
			
			    foreach (OutputNode node in nodes)
			    {
			        if(node.enabled)
			            node.SetData(val);
			    }
			}
		}else
		{
			int channelIndex = (int)channel;
			
			if(mOutputNodeListArray[channelIndex] != null)
			{
				List<OutputNode> nodes = mOutputNodeListArray[channelIndex];
				
			    for(int i=0;i<nodes.Count;++i)
			    {
			        if(nodes[i].enabled)
			            nodes[i].SetData(val);
			    }
			}
		}
	}

    public void SetData(EOutputChannel channel, float val)
	{
		if(mUseHashmap)
		{
			if (mOutputNodes.ContainsKey(channel))
			{
			    List<OutputNode> nodes = mOutputNodes[channel];
			    
			    for(int i=0;i<nodes.Count;++i)
			    {
			        if(nodes[i].enabled)
			            nodes[i].SetData(val);
			    }
			}
		}else
		{
			int channelIndex = (int)channel;
			
			if(mOutputNodeListArray[channelIndex] != null)
			{
				List<OutputNode> nodes = mOutputNodeListArray[channelIndex];
				
			    for(int i=0;i<nodes.Count;++i)
			    {
			        if(nodes[i].enabled)
			            nodes[i].SetData(val);
			    }
			}
		}
	}

    public void SetData(EOutputChannel channel, bool val)
    {
		if(mUseHashmap)
		{
			if (mOutputNodes.ContainsKey(channel))
			{
			    List<OutputNode> nodes = mOutputNodes[channel];
			
			    foreach (OutputNode node in nodes)
			    {
			        if(node.enabled)
			            node.SetData(val);
			    }
			}
		}else
		{
			// This overload reads the dictionary in both branches. That still reaches every
			// registered node, because registration writes to both stores.
			if (mOutputNodes.ContainsKey(channel))
			{
			    List<OutputNode> nodes = mOutputNodes[channel];
			
			    foreach (OutputNode node in nodes)
			    {
			        if(node.enabled)
			            node.SetData(val);
			    }
			}
		}
    }

    public void SetData(EOutputChannel channel)
    {
		if(mUseHashmap)
		{
			if (mOutputNodes.ContainsKey(channel))
			{
			    List<OutputNode> nodes = mOutputNodes[channel];
			
			    foreach (OutputNode node in nodes)
			    {
			        if(node.enabled)
			            node.SetData();
			    }
			}
		}else
		{
			if (mOutputNodes.ContainsKey(channel))
			{
			    List<OutputNode> nodes = mOutputNodes[channel];
			
			    foreach (OutputNode node in nodes)
			    {
			        if(node.enabled)
			            node.SetData();
			    }
			}
		}
    }
	
    /// <summary>
    /// The array has 24 slots, one per channel. OutputNode registers from Start, which runs after
    /// the Awake of objects loaded together with it.
    /// </summary>
    void Awake()
    {
		mOutputNodes = new Dictionary<EOutputChannel, List<OutputNode>>();
		mOutputNodeListArray = new List<OutputNode>[(int)EOutputChannel.TWENTYTHREE+1];
    }

    // Use this for initialization
    void Start()
    {
    }
}
