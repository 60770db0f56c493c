// Stand-in for the game's example ERC20 contract on the SKALE chain.
// SPDX-License-Identifier: MIT
pragma solidity ^0.8.0;

import "@openzeppelin/contracts/token/ERC20/ERC20.sol";

contract ExampleERC20 is ERC20 {
    constructor() ERC20("Example Token", "EXT") {
        _mint(0xe6a733CAb202D70B286e7c16f5bC009B3F63E5Fa, 1000000 ether);
    }
}
